using System.Data;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// Course业务逻辑层
    /// </summary>
    public class CourseBL
    {
        private readonly CourseDA dal = new CourseDA();
        #region 0 得到班级的记录

        /// <summary>
        /// 得到班级(教师用户)的集合
        /// </summary>
        /// <param name="UserID">教师ID</param>
        /// <returns>返回一个教师上课班级的记录集合</returns>
        public DataSet GetCourseListByUserID(int UserID)
        {
            return dal.GetCourseListByUserID(UserID, false);
        }

        /// <summary>
        /// 得到班级(教师用户)的集合 关联看实验报告是否完成评分
        /// </summary>
        /// <param name="UserID">教师ID</param>
        /// <returns>返回一个教师上课班级的记录集合</returns>
        public DataSet GetCourseRecordListByUserID(int UserID)
        {
            return dal.GetCourseListByUserID(UserID, true);
        }
        #endregion

        #region 1 根据条件得到班级的记录

        /// <summary>
        /// 得到班级(教师用户)的集合(根据条件)
        /// </summary>
        /// <param name="UserID">教师ID</param>
        /// <param name="KeyWord">课程ID或者名称</param>
        /// <returns>返回一个教师上课班级的记录集合</returns>
        public DataSet GetCourseRecordListByWhere(int UserID, string KeyWord)
        {
            return dal.GetCourseRecordListByWhere(UserID, KeyWord);
        }
        #endregion

        #region 2 得到上课班级信息(学生)
        /// <summary>
        /// 根据学生用户编号得到班级列表
        /// </summary>
        /// <param name="UserID">学生编号</param>
        /// <returns></returns>
        public DataSet GetCourseByStudentID(int UserID)
        {
            return dal.GetCourseByStudentID(UserID);
        }

        /// <summary>
        /// 根据教师用户编号得到班级列表
        /// </summary>
        /// <param name="TeacherID">教师编号</param>
        /// <returns></returns>
        public DataSet GetCourseByTeacherID(int TeacherID)
        {
            return dal.GetCourseByTeacherID(TeacherID);
        }
        /// <summary>
        /// 改变课程状态
        /// </summary>
        /// <param name="CourseID">课程编号</param>
        /// <param name="CourseState">状态值</param>
        /// <returns></returns>
        public Result UpdateCourseState(int CourseID, int CourseState)
        {
            Result result = new Result();
            result.Success = dal.IsExistByCourseID(CourseID);
            if (result.Success == true && CourseState != 3)
            {
                result.Success = false;
                result.Message = "此班级已经在上课!";

            }
            else
            {
                result = dal.UpdateCourseState(CourseID, CourseState);
            }
            return result;
        }
        /// <summary>
        /// 得到节次(教师选择节次上课到学生得到不到节次方响应)
        /// </summary>
        /// <param name="UserID">学生ID</param>
        /// <param name="iTeamID">学生所在的小组ID</param>
        /// <returns>返回0没有得到到节次</returns>
        public int GetSection(int UserID, int iTeamID)
        {

            return dal.GetSection(UserID, iTeamID);
        }
        #endregion

        #region 3 班级管理
        //==============================班级管理=================================================

        /// <summary>
        /// 批量删除班级
        /// </summary>
        /// <param name="ids">编号字符串</param>
        /// <returns></returns>
        public Result Dels(string ids)
        {
            return dal.Dels(ids);
        }

        /// <summary>
        /// 增加一条班级记录
        /// </summary>
        /// <param name="model">班级实体</param>
        /// <returns></returns>
        public Result AddCourse(LANBEREX.DORTELOR.Entity.Course model)
        {
            return dal.AddCourse(model);
        }

        /// <summary>
        /// 修改一条班级记录
        /// </summary>
        /// <param name="model">班级实体</param>
        /// <returns></returns>
        public Result UpdateCourse(Course model)
        {
            return dal.UpdateCourse(model);
        }

        /// <summary>
        /// 得到一条班级信息
        /// </summary>
        /// <param name="CourseID">班级编号</param>
        /// <returns></returns>
        public Course GetModel(int CourseID)
        {
            return dal.GetModel(CourseID);
        }
        #endregion

        #region 4 学生实验成绩

        /// <summary>
        /// 查询一个学生的成绩
        /// </summary>
        /// <param name="iStuID">学生编号</param>
        /// <returns></returns>
        public DataSet GetPerformanceByStu(int iStuID, string strWhere)
        {
            return dal.GetPerformanceByStu(iStuID, strWhere);
        }

        /// <summary>
        /// 查询班级学生的成绩
        /// </summary>
        /// <param name="iClassID">班级编号</param>
        /// <param name="iCourseID">课程编号</param>
        /// <returns></returns>
        public DataSet GetPerformanceList(int TeacherID, int iClassID, int iCourseID)
        {
            return dal.GetPerformanceList(TeacherID, iClassID, iCourseID);
        }
        #endregion
    }
}
