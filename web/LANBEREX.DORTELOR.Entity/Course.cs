/*
 * Carries one course row: owner, team and scene links with their display names, grading weights
 * for operation log, content, report and performance, start and end dates, grouping settings,
 * state and description. Nothing is validated or derived, so a new Course has zero IDs and
 * weights, null strings, DateTime.MinValue dates, GroupMode false and CourseState equal to
 * CourseEnum.NewClass.
 */
using System;
namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 课程类：对应数据库表Course
    /// </summary>
    [Serializable]
    public class Course
    {
        /// <summary>
        /// Course key, read and written through CourseID; 0 until assigned.
        /// </summary>
        private int _courseid;
        /// <summary>
        /// TeamID, SceneID and UserID link the course to its team, scene and owning user by integer
        /// ID only.
        /// </summary>
        private int _teamid;
        private int _SceneID;
        private int _userid;
        private string _coursename;
        /// <summary>
        /// The four weights OperationLog, Content, Report and Performance are plain ints; the class
        /// does not check that they are non-negative or add up to any total.
        /// </summary>
        private int _operationlog;
        private int _content;
        private int _report;
        private int _performance;
        /// <summary>
        /// StartDate and EndDate are non-nullable, so an unset date reads DateTime.MinValue, and
        /// EndDate is not checked to fall after StartDate.
        /// </summary>
        private DateTime _startdate;
        private DateTime _enddate;
        private int _section;
        /// <summary>
        /// GroupMode and Groups are stored independently: Groups can be non-zero while GroupMode is
        /// false.
        /// </summary>
        private bool _groupmode;
        /// <summary>
        /// Typed as CourseEnum, so its default 0 is both NewClass and the alias Building.
        /// </summary>
        private CourseEnum _coursestate;
        private int _groups;
        /// <summary>
        /// Description is free text with no length limit at this level.
        /// </summary>
        private string _description;
        private int _TypesID;
        /// <summary>
        /// SceneName and TeamName are display text carried beside SceneID and TeamID; setting an ID
        /// does not update the name.
        /// </summary>
        private string _SceneName;
        private string _TeamName;

        /// <summary>
        /// Empty constructor; every member starts at its type default and is filled through the
        /// setters.
        /// </summary>
        public Course()
        {

        }
        public int CourseID
        {
            get
            {
                return _courseid;
            }
            set
            {
                _courseid = value;
            }
        }

        /// <summary>
        /// 团队名称
        /// </summary>
        public string TeamName
        {
            get
            {
                return _TeamName;
            }
            set
            {
                _TeamName = value;
            }
        }

        /// <summary>
        /// 情景名称
        /// </summary>
        public string SceneName
        {
            get
            {
                return _SceneName;
            }
            set
            {
                _SceneName = value;
            }
        }

        /// <summary>
        /// Stored as given with no range check; 0 until set.
        /// </summary>
        public int TypesID
        {
            get
            {
                return _TypesID;
            }
            set
            {
                _TypesID = value;
            }
        }
        /// <summary>
        /// 课程所属的团队ID
        /// </summary>
        public int TeamID
        {
            get
            {
                return _teamid;
            }
            set
            {
                _teamid = value;
            }
        }
        /// <summary>
        /// 课程所属的情景ID
        /// </summary>
        public int SceneID
        {
            get
            {
                return _SceneID;
            }
            set
            {
                _SceneID = value;
            }
        }

        /// <summary>
        /// 课程所属的用户ID
        /// </summary>
        public int UserID
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }
        /// <summary>
        /// 课程名称,课程基本信息
        /// </summary>
        public string CourseName
        {
            get
            {
                return _coursename;
            }
            set
            {
                _coursename = value;
            }
        }
        /// <summary>
        /// 操作日志占总成绩的比重
        /// </summary>
        public int OperationLog
        {
            get
            {
                return _operationlog;
            }
            set
            {
                _operationlog = value;
            }
        }
        /// <summary>
        /// 栏目内容占总成绩的比重
        /// </summary>
        public int Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }
        /// <summary>
        /// 报告占总成绩的比重
        /// </summary>
        public int Report
        {
            get
            {
                return _report;
            }
            set
            {
                _report = value;
            }
        }
        /// <summary>
        /// 本次作业表现占总成绩的比重
        /// </summary>
        public int Performance
        {
            get
            {
                return _performance;
            }
            set
            {
                _performance = value;
            }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return _startdate;
            }
            set
            {
                _startdate = value;
            }
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return _enddate;
            }
            set
            {
                _enddate = value;
            }
        }
        /// <summary>
        /// 大栏目的期数
        /// </summary>
        public int Section
        {
            get
            {
                return _section;
            }
            set
            {
                _section = value;
            }
        }
        /// <summary>
        /// 是否分组
        /// </summary>
        public bool GroupMode
        {
            get
            {
                return _groupmode;
            }
            set
            {
                _groupmode = value;
            }
        }
        /// <summary>
        /// 课程状态: 0.刚建立 1.进行中 2.终止
        /// </summary>
        public CourseEnum CourseState
        {
            // Returns the stored enum as is; besides the values the summary lists it may hold
            // FinishClass, Grouping or Exam, and aliases such as Process compare equal to InClass.
            get
            {
                return _coursestate;
            }
            set
            {
                _coursestate = value;
            }
        }
        /// <summary>
        /// 组数
        /// </summary>
        public int Groups
        {
            get
            {
                return _groups;
            }
            set
            {
                _groups = value;
            }
        }
        /// <summary>
        /// 课程描述,重点
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
    }
}
