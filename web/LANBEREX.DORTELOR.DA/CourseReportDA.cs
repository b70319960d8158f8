/*
 * Handles training logs kept in the CourseReport table. Students add and edit their own entries,
 * and teachers list the entries of students in the teams linked to them, then record a score and
 * comment. A new entry starts with IsJudge 0 and the server time as ReportDate, and the scoring
 * step goes through a stored procedure rather than a direct update. List queries fill in course,
 * student and team names with correlated subqueries and turn IsJudge into a display label.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;
namespace LANBEREX.DORTELOR.DA
{
    public class CourseReportDA : BaseDA
    {
        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="Model"></param>
        /// <returns></returns>
        public Result AddCourseReport(CourseReport Model)
        {
            // ReportDate is taken from the server clock, and IsJudge starts at 0, the value the
            // list queries single out in their CASE expression. The batch ends with select
            // @@identity but is run through ExecuteNonQuery, whereas AddCourse uses ExecuteScalar.
            string strSql = "insert into CourseReport(CourseID,ReportTitle,ReportDate,ReportContent,UserID,IsJudge) values (@CourseID,@ReportTitle,getdate(),@ReportContent,@UserID,0);select @@identity";
            SqlParameter[] parameters = {
                    AddSqlParameter("@CourseID",Model.CourseID,DbType.Int32),
                    AddSqlParameter("@ReportTitle",Model.ReportTitle,DbType.String),
                    AddSqlParameter("@ReportContent",Model.ReportContent,DbType.String),
                    AddSqlParameter("@UserID",Model.UserID,DbType.Int32)};
            return this.ExecuteNonQuery(strSql, parameters);
        }
        /// <summary>
        /// 判断是否存在实训日志
        /// </summary>
        /// <param name="CourseID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public bool IsExistCourseReport(int CourseID, int UserID)
        {
            // Returns true when the user has at least one log for the course, whatever its judging
            // state.
            string strSql = "select count(1) from CourseReport where CourseID=@CourseID and UserID=@UserID";
            SqlParameter[] parameters = {
					AddSqlParameter("@CourseID", CourseID,DbType.Int32),
                      AddSqlParameter("@UserID", UserID,DbType.Int32)
            };
            int j = this.ExecuteScalarCount(strSql, parameters);
            return j > 0;
        }
        /// <summary>
        /// 根据学生编号得到日志
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataSet GetReportListByStudentID(int UserID)
        {
            // The IsJude column shows one label when IsJudge is 0 and the other for any other
            // value. A NULL IsJudge matches no WHEN and so also falls to ELSE. TeamName is
            // resolved through the log's user as that User row stands now, not as it was when the
            // log was written.
            string strSql = @"select A.ReportID,(select B.CourseName from Course B where B.CourseID=A.CourseID) as CourseName,A.CourseID,A.ReportTitle,A.ReportDate,A.ReporttAim,A.ReportContent,(select C.TeamName from Team C where C.TeamID=(select D.TeamID from [User] D where D.UserID=A.UserID)) as TeamName,A.UserID,IsJude=case A.IsJudge when 0 then '否' else '是' end,A.Score,A.Comment from CourseReport A where A.UserID=@UserID";
            SqlParameter[] parameters = {
					AddSqlParameter("@UserID", UserID,DbType.Int32)		};
            return this.ExecuteReturnDS(strSql, parameters);
        }
        /// <summary>
        /// 根据日志编号得到日志
        /// </summary>
        /// <param name="ReportID"></param>
        /// <returns></returns>
        public DataSet GetReportByReportID(string ReportID)
        {
            // ReportID arrives as a string and is bound as a string parameter, so comparing it
            // with the ReportID column is left to SQL Server's type conversion.
            string strSql = "select A.ReportID,A.CourseID,(select B.CourseName from Course B where B.CourseID=A.CourseID) as CourseName,A.ReportTitle,A.ReportContent from CourseReport A where ReportID=@ReportID";
            SqlParameter[] parameters = {
					AddSqlParameter("@ReportID", ReportID,DbType.String)		};
            return this.ExecuteReturnDS(strSql, parameters);
        }
        /// <summary>
        /// 根据教师编号得到日志
        /// </summary>
        /// <param name="TeacherID"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public DataSet GetReportByTeacherID(int TeacherID, string strWhere)
        {
            // Selects logs written by users whose team is linked to the teacher through
            // TeamTeacher. The left join keeps a log whose CourseID matches no course, with
            // CourseName NULL. strWhere is appended verbatim after the trailing space of the WHERE
            // clause, so it must continue that clause, for example with an and condition or an
            // order by.
            string strSql = "select A.ReportID,(select C.UserName from [User] C where C.UserID=A.UserID) as SudentName,(select D.UserNo from [User] D where D.UserID=A.UserID) as StudentNo,(select E.TeamName from Team E where E.TeamID=(select F.TeamID from [User] F where F.UserID=A.UserID)) as TeamName,B.CourseName,A.ReportTitle,A.ReportContent,A.ReportDate,A.Comment,case A.IsJudge when 0 then '否' else '是' end as IsJudge,A.Score from CourseReport A left join Course B on A.CourseID=B.CourseID where A.UserID in (select UserID from [user] where TeamID in (select TeamID from TeamTeacher where TeacherID=@TeacherID)) ";
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql += strWhere;
            }
            SqlParameter[] parameters = {
					AddSqlParameter("@TeacherID", TeacherID,DbType.Int32)		};
            return this.ExecuteReturnDS(strSql, parameters);
        }
        /// <summary>
        /// 更新日志
        /// </summary>
        /// <param name="Model"></param>
        /// <returns></returns>
        public Result Update(CourseReport Model)
        {
            // Only the course link, title and content change; ReportDate, IsJudge, Score and
            // Comment keep their stored values.
            string strSql = "update CourseReport set CourseID=@CourseID,ReportTitle=@ReportTitle,ReportContent=@ReportContent where ReportID=@ReportID ";
            SqlParameter[] parameters = {
                    AddSqlParameter("@CourseID",Model.CourseID,DbType.Int32),
                    AddSqlParameter("@ReportTitle",Model.ReportTitle,DbType.String),
                    AddSqlParameter("@ReportContent",Model.ReportContent,DbType.String),
                    AddSqlParameter("@ReportID",Model.ReportID,DbType.Int32)};
            return this.ExecuteNonQuery(strSql, parameters);
        }
        /// <summary>
        /// 根据日志编号更新日志
        /// </summary>
        /// <param name="ReportID"></param>
        /// <param name="Score"></param>
        /// <param name="Comment"></param>
        /// <returns></returns>
        public Result UpdateByReportID(int ReportID, float Score, string Comment)
        {
            // Score and comment are passed to the P_CourseReport_UpdateScore procedure, with
            // ReportID identifying the log. These parameter names must match that procedure's
            // parameters.
            SqlParameter[] parameters = {
					new SqlParameter("@Score", SqlDbType.Float),
					new SqlParameter("@Comment", SqlDbType.Text),
					new SqlParameter("@ReportID", SqlDbType.Int,4)};
            parameters[0].Value = Score;
            parameters[1].Value = Comment;
            parameters[2].Value = ReportID;
            return this.ExecuteProcNonQuery("P_CourseReport_UpdateScore", parameters);
        }
    }
}
