using System.Data;
using System.Collections.Generic;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 课程小组的逻辑层。
    /// </summary>
    public class CourseGroupBL
    {
        public CourseGroupDA cgDA = new CourseGroupDA();
        /// <summary>
        /// 根据课程ID获取课程小组的信息。
        /// </summary>
        /// <param name="iCourseID"></param>
        /// <returns>课程小组信息</returns>
        public DataSet GetCourseGroup(int iCourseID)
        {
            return cgDA.GetCourseGroup(iCourseID);
        }

        /// <summary>
        /// 添加课程小组信息。
        /// </summary>
        /// <param name="listCourseGroup"></param>
        /// <returns></returns>
        public Result AddCourseGroup(List<CourseGroup> listCourseGroup)
        {
            return cgDA.AddCourseGroup(listCourseGroup);
        }

        /// <summary>
        /// 通过课程编号删除课程小组
        /// </summary>
        /// <param name="iCourseID"></param>
        /// <param name="iGroupNo"></param>
        /// <returns></returns>
        public Result DelCourseGroup(int iCourseID, int iGroupNo)
        {
            return cgDA.DelCourseGroup(iCourseID, iGroupNo);
        }
        /// <summary>
        /// 通过课程号删除课程小组信息。专门方给修改班级时使用。
        /// </summary>
        /// <param name="iCourseID"></param>
        /// <returns></returns>
        public Result DelCourseGroup(int iCourseID)
        {
            return cgDA.DelCourseGroup(iCourseID);
        }


        /// <summary>
        /// 根据用户获取到到该用户所在的班级。
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public CourseGroup GetGroupInClass(int UserID)
        {
            return cgDA.GetGroupInClass(UserID);
        }
        /// <summary>
        /// 获取课程小组信息。
        /// </summary>
        /// <param name="CourseID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataSet GetCourseGroupInfo(int CourseID, int UserID)
        {
            return cgDA.GetCourseGroupInfo(CourseID, UserID);
        }
    }
}
