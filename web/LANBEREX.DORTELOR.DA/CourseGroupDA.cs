/*
 * Keeps the assignment of users to numbered groups and roles within a training course in the
 * CourseGroup table. Groups are written in bulk as one batch of INSERT statements. The two delete
 * overloads clear either one group of a course or all of its groups. Reads return either a display
 * DataSet with user and course names filled in, or a CourseGroup entity for the user's group in a
 * course whose state is 1, with the stored role text mapped back onto RoleEnum.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using LANBEREX.DORTELOR.Entity;
namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 数据访问类:CourseGroupDA
    /// </summary>
    public class CourseGroupDA : BaseDA
    {
        /// <summary>
        /// 查询实训分组记录
        /// </summary>
        /// <param name="iCourseID">实训编号</param>
        /// <returns>返回数据集</returns>
        public DataSet GetCourseGroup(int iCourseID)
        {
            // Lists every member of the course's groups sorted by group number. The user name is
            // looked up from the User table and is NULL when that row is missing.
            string strSql = @"SELECT CourseID,(SELECT USERNAME FROM [USER] U WHERE U.USERID=G.USERID) USERNAME, UserID, GroupNo, RoleName FROM CourseGroup G WHERE CourseID=@CourseID order by GroupNo asc";
            SqlParameter[] parameters = {
					AddSqlParameter("@CourseID", iCourseID,DbType.Int32)};
            return this.ExecuteReturnDS(strSql, parameters);
        }

        /// <summary>
        /// 添加实训分组记录
        /// </summary>
        /// <param name="listCourseGroup"></param>
        /// <returns></returns>
        public Result AddCourseGroup(List<CourseGroup> listCourseGroup)
        {
            // All entries go to the database in one call, as a single batch made of one INSERT per
            // list entry separated by semicolons. The values are written into the SQL text rather
            // than bound as parameters. RoleName is stored as the text of its ToString inside
            // single quotes; for RoleEnum.AcceptantRole that is AcceptantRole, one of the
            // spellings GetGroupInClass maps back.
            StringBuilder strSql = new StringBuilder();
            for (int i = 0; i < listCourseGroup.Count; i++)
            {
                CourseGroup courseGroup = listCourseGroup[i];
                strSql.AppendFormat(@"INSERT INTO CourseGroup(CourseID, UserID, GroupNo, RoleName) VALUES({0},{1},{2},'{3}');", courseGroup.CourseID, courseGroup.UserID, courseGroup.GroupNo, courseGroup.RoleName.ToString());
            }
            return ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// 删除实训分组记录
        /// </summary>
        /// <param name="iCourseID">实训编号</param>
        /// <param name="iGroupNo">组号</param>
        /// <returns>成功:1 失败:0</returns>
        public Result DelCourseGroup(int iCourseID, int iGroupNo)
        {
            // Removes only the members of one group in the course; the other groups keep their
            // numbers.
            string strSql = @"DELETE FROM CourseGroup WHERE CourseID=@CourseID AND GroupNo=@GroupNo";
            SqlParameter[] parameters = {
					new SqlParameter("@CourseID", SqlDbType.Int,4),
					new SqlParameter("@GroupNo", SqlDbType.Int,4)};
            parameters[0].Value = iCourseID;
            parameters[1].Value = iGroupNo;
            Result Flag = this.ExecuteNonQuery(strSql.ToString(), parameters);
            return Flag;
        }

        /// <summary>
        /// 删除实训分组记录
        /// </summary>
        /// <param name="iCourseID">实训编号</param>
        /// <returns>成功:1 失败:0</returns>
        public Result DelCourseGroup(int iCourseID)
        {
            // Removes every group row of the course, whatever its group number.
            string strSql = @"DELETE FROM CourseGroup WHERE CourseID=@CourseID";
            SqlParameter[] parameters = {
					new SqlParameter("@CourseID", SqlDbType.Int,4)};
            parameters[0].Value = iCourseID;
            Result Flag = this.ExecuteNonQuery(strSql.ToString(), parameters);
            return Flag;
        }

        /// <summary>
        /// 获取用户组属性
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public CourseGroup GetGroupInClass(int UserID)
        {
            StringBuilder strSql = new StringBuilder();
            // Joins the user's group rows with their courses and keeps only courses whose
            // CourseState is 1, the state GetModel maps to Grouping. If the user appears in
            // several such rows, only the first returned row is read below.
            strSql.Append("select SceneID,B.CourseID,B.UserID,GroupNo,RoleName from Course A, CourseGroup B where A.CourseID = B.CourseID and B.UserID = @UserID and A.CourseState = 1");
            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4)			};
            parameters[0].Value = UserID;
            CourseGroup model = new CourseGroup();
            DataSet ds = this.ExecuteReturnDS(strSql.ToString(), parameters);
            // When no row matches, the method returns null, meaning the user has no group in a
            // course in that state.
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["SceneID"].ToString() != "")
                {
                    model.SceneID = int.Parse(ds.Tables[0].Rows[0]["SceneID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["CourseID"].ToString() != "")
                {
                    model.CourseID = int.Parse(ds.Tables[0].Rows[0]["CourseID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["GroupNo"].ToString() != "")
                {
                    model.GroupNo = int.Parse(ds.Tables[0].Rows[0]["GroupNo"].ToString());
                }
                // The stored role text may be the enum member name or one of the other listed
                // labels for the same role. Any unmatched text, including the empty string from a
                // NULL, leaves RoleName at the CourseGroup default.
                switch (ds.Tables[0].Rows[0]["RoleName"].ToString())
                {
                    case "AcceptantRole":
                    case "校级初审":
                    case "受理员":
                        model.RoleName = RoleEnum.AcceptantRole;
                        break;
                    case "VerifyRole":
                    case "校级复审":
                    case "审核员":
                        model.RoleName = RoleEnum.VerifyRole;
                        break;
                    case "EnterpriseRole":
                    case "企业":
                        model.RoleName = RoleEnum.EnterpriseRole;
                        break;
                    default:
                        break;
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 获取小组实训信息
        /// </summary>
        /// <param name="CourseID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataSet GetCourseGroupInfo(int CourseID, int UserID)
        {
            // Returns the course name, a group label built around the group number (group 3 gives
            // 第3组) and the stored role text for this user in this course. A user in no group of
            // the course gets an empty table.
            string strSql = "select (select B.CourseName from Course B where B.CourseID=A.CourseID) as CourseName,('第'+convert(varchar,A.GroupNo)+'组') as GroupName, A.RoleName from CourseGroup A where A.CourseID=@CourseID and A.UserID=@UserID";
            SqlParameter[] parameters = {
					AddSqlParameter("@CourseID", CourseID,DbType.Int32),
                      AddSqlParameter("@UserID", UserID,DbType.Int32)};
            return this.ExecuteReturnDS(strSql, parameters);
        }
    }
}
