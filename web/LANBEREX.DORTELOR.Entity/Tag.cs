/*
 * Outcome holder with a success flag, message and any attached object; Success starts true.
 */
namespace LANBEREX.DORTELOR.Entity
{
    public class Result
    {
        public bool Success
        {
            get { return success; }
            set { success = value; }
        }

        public string Message { get; set; }

        public object Tag { get; set; }

        private bool success = true;
    }
}
