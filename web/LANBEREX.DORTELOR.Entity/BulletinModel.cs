/*
 * Holds one bulletin record: an integer ID, the bulletin text, an optional add date and a title,
 * with nothing beyond getters and setters.
 */
using System;
namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 公告
    /// </summary>
    [Serializable]
    public class BulletinModel
    {
        private int _id;
        private string _bulletin;
        /// <summary>
        /// Nullable, so a bulletin can carry no add date; it reads null until set.
        /// </summary>
        private Nullable<DateTime> _adddate;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Bulletin
        {
            get { return _bulletin; }
            set { _bulletin = value; }
        }

        public Nullable<DateTime> AddDate
        {
            get { return _adddate; }
            set { _adddate = value; }
        }

        public string title
        {
            get;
            set;
        }
    }
}
