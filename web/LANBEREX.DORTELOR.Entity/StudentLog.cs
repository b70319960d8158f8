/*
 * Records one operation by a user in a course: an operation name, the role name as text and the
 * time it happened.
 */
using System;

namespace LANBEREX.DORTELOR.Entity
{
    [Serializable]
    public class StudentLog
    {

        private int _slid;

        private int _courseid;

        private int _userid;

        private string _operatename;

        /// <summary>
        /// RoleName is a string rather than RoleEnum, so it holds whatever text is stored, not one
        /// of the enum's values.
        /// </summary>
        private string _rolename;

        /// <summary>
        /// Non-nullable, so an unset time reads DateTime.MinValue.
        /// </summary>
        private DateTime _operatedate;

        public StudentLog() { }



        public int SLID
        {
            get { return _slid; }
            set { _slid = value; }
        }

        public int CourseID
        {
            get { return _courseid; }
            set { _courseid = value; }
        }

        public int UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }

        public string OperateName
        {
            get { return _operatename; }
            set { _operatename = value; }
        }

        public string RoleName
        {
            get { return _rolename; }
            set { _rolename = value; }
        }

        public DateTime OperateDate
        {
            get { return _operatedate; }
            set { _operatedate = value; }
        }
    }
}
