/*
 * Holds one deduction amount, as a double, for a user, course and type ID.
 */
namespace LANBEREX.DORTELOR.Entity
{
    public class Deductions
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public int CourseID { get; set; }
        public int TypesID { get; set; }
        public double Deduction { get; set; }
    }
}
