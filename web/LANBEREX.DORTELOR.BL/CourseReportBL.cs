/*
 * Business layer for lab reports that hands reads, submissions and grading to one CourseReportDA
 * kept for the life of the object. Submission is the only method with a rule of its own: a report
 * is added only when no report yet exists for that course and user. Query methods return the data
 * layer's DataSet as is, and the update methods return its Result.
 */
using System.Data;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 实验报告业务逻辑层
    /// </summary>
    public class CourseReportBL
    {
        /// <summary>
        /// Shared by every method of this instance, so one CourseReportBL reuses the same
        /// data-access object for all its calls.
        /// </summary>
        private readonly CourseReportDA dal = new CourseReportDA();
        #region 0 提交实验报告

        /// <summary>
        /// 提交实验报告
        /// </summary>
        /// <param name="Model">实验报告实体</param>
        /// <returns>返回增加结果</returns>
        public Result AddCourseReport(CourseReport Model)
        {
            Result result = new Result();
            // The existence check runs before the insert, so a second report for the same course
            // and user never reaches the insert. In that case the Result carries Success false and
            // the message, and nothing is written.
            if (dal.IsExistCourseReport(Model.CourseID, Model.UserID) == true)
            {
                result.Success = false;
                result.Message = "你已经提交了本课程的实验报告，不能再提交!";
            }
            else
            {
                // Otherwise the data layer's Result replaces the empty one created above, so the
                // caller sees its Success and Message.
                result = dal.AddCourseReport(Model);
            }
            return result;
        }
        #endregion

        #region 1 得到实验报告记录
        /// <summary>
        /// 根据学生用户ID得到本课程的实验报告记录
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataSet GetReportListByStudentID(int UserID)
        {
            return dal.GetReportListByStudentID(UserID);
        }

        /// <summary>
        /// 根据实验报告编号得到实验报告记录
        /// </summary>
        /// <param name="ReportID">实验编号</param>
        /// <returns></returns>
        public DataSet GetReportByReportID(string ReportID)
        {
            return dal.GetReportByReportID(ReportID);
        }

        /// <summary>
        /// 得到教师的班级的实验报告记录
        /// </summary>
        /// <param name="TeacherID">教师ID</param>
        /// <param name="strWhere">查询条件</param>
        /// <returns></returns>
        public DataSet GetReportByTeacherID(int TeacherID, string strWhere)
        {
            return dal.GetReportByTeacherID(TeacherID, strWhere);
        }
        #endregion

        #region 3 评分
        /// <summary>
        /// 修改/评分一条实验报告记录
        /// </summary>
        /// <param name="Model">实验实体</param>
        /// <returns></returns>
        public Result Update(CourseReport Model)
        {
            Result result = new Result();
            // This overwrites the Result created just above, so the caller gets exactly what
            // dal.Update returns.
            result = dal.Update(Model);
            return result;
        }

        /// <summary>
        /// 根据实验报告编号修改一个实验报告的评分和批语
        /// </summary>
        /// <param name="ReportID">实验报告编号</param>
        /// <param name="Score">评分</param>
        /// <param name="Comment">批语</param>
        /// <returns></returns>
        public Result UpdateByReportID(int ReportID, float Score, string Comment)
        {
            return dal.UpdateByReportID(ReportID, Score, Comment);
        }
        #endregion
    }
}
