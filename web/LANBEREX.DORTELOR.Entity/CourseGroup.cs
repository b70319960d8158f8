/*
 * Records one user's place in a course: the course and scene IDs, the group number and the role
 * held, with no logic of its own.
 */
using System;
namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 课程分组类
    /// </summary>
    [Serializable]
    public class CourseGroup
    {
        private int _courseid;
        private int _userid;
        /// <summary>
        /// Group number stored as given; it is not checked against Course.Groups.
        /// </summary>
        private int _groupno;
        /// <summary>
        /// Typed as RoleEnum, so a new instance reads RoleEnum.老师 (0) until set;
        /// Template.GetRoleEnum turns role text into this type.
        /// </summary>
        private RoleEnum _rolename;
        /// <summary>
        /// Stored independently of CourseID; nothing here checks that it matches the course's own
        /// SceneID.
        /// </summary>
        private int _SceneID;
        public CourseGroup()
        {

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
        /// 课程id
        /// </summary>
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
        /// 企业学生ID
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
        /// 组号
        /// </summary>
        public int GroupNo
        {
            get
            {
                return _groupno;
            }
            set
            {
                _groupno = value;
            }
        }
        /// <summary>
        /// 角色
        /// </summary>
        public RoleEnum RoleName
        {
            get
            {
                return _rolename;
            }
            set
            {
                _rolename = value;
            }
        }
    }
}
