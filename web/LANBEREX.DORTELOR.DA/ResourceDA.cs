/*
 * Adds, lists, edits and deletes rows of Resource. The two list methods decide visibility from
 * Permission and Author: GetResource shows the given author's own rows plus those with Permission
 * 0, and GetResourceByStudentID shows Permission 0 rows plus rows with Permission other than 1
 * whose author teaches the student's team. Both append caller text after that visibility filter.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 资料管理数据访问类
    /// </summary>
    public class ResourceDA : BaseDA
    {
        /// <summary>
        /// 添加资料
        /// </summary>
        /// <param name="Model"></param>
        /// <returns></returns>
        public Result Add(LANBEREX.DORTELOR.Entity.Resource Model)
        {
            string sql = @"insert into Resource(Permission,ResourseType,ResourseTitle,ResourseContent,Attachment,Author) values
                    (@Permission,@ResourseType,@ResourseTitle,@ResourseContent,@Attachment,@Author)";
            SqlParameter[] parameters = new SqlParameter[6] { 
               this.AddSqlParameter("@Permission",Model.Permission,DbType.Int32)
              ,this.AddSqlParameter("@ResourseType",Model.ResourseType,DbType.Int32)
              ,this.AddSqlParameter("@ResourseTitle",Model.ResourseTitle,DbType.String)
              ,this.AddSqlParameter("@ResourseContent",Model.ResourseContent,DbType.String)
              ,this.AddSqlParameter("@Attachment",Model.Attachment,DbType.String)
              ,this.AddSqlParameter("@Author",Model.Author,DbType.Int32)
            
            };
            // ResourceID is not in the column list, so its value comes from the table definition,
            // not from Model.
            return this.ExecuteNonQuery(sql, parameters);
        }
        /// <summary>
        /// 获取资料
        /// </summary>
        /// <returns></returns>
        public DataSet GetResource(string strWhere,int Author)
        {
            string sql = "select * from Resource where (Author=@Author or Permission=0) ";
            SqlParameter[] parameters = new SqlParameter[1] { 
                 this.AddSqlParameter("@Author",Author,DbType.Int32)
            };
            // strWhere is appended right after the closing parenthesis with nothing between, so it
            // has to start with its own connector, such as " and ResourseType=2" or " order by
            // ResourceID".
            if (!string.IsNullOrEmpty(strWhere))
            {
                sql += strWhere;
            }
            return this.ExecuteReturnDS(sql, parameters);
        }
        /// <summary>
        /// 学生获取资料
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="StudentID"></param>
        /// <returns></returns>
        public DataSet GetResourceByStudentID(string strWhere, int StudentID)
        {
            // If @UserID matches no user, the TeamID subquery yields NULL and the team comparison
            // never holds, leaving only Permission=0 rows.
            string sql = @"select * from Resource where (Permission=0 or (Permission<>1 and  Author in 
                            (select  TeacherID from TeamTeacher where TeamID = 
		                            (select TeamID from [User] where UserID=@UserID)))) ";
            SqlParameter[] parameters = new SqlParameter[1] { 
                 this.AddSqlParameter("@UserID",StudentID,DbType.Int32)
            };
            if (!string.IsNullOrEmpty(strWhere))
            {
                sql += strWhere;
            }
            return this.ExecuteReturnDS(sql, parameters);
        }

        /// <summary>
        /// 删除资料
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public Result dels(string ids)
        {
            // Items are split on commas, empty ones dropped, and each trimmed and parsed with
            // int.Parse, so " 3, 5,,7" becomes "in (3,5,7)"; a non-numeric item throws
            // FormatException before any SQL runs.
            string sql = "delete from Resource where ResourceID in (" + string.Join(",", ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim()).ToString()).ToArray()) + ")";
            return this.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改资料
        /// </summary>
        /// <param name="Model"></param>
        /// <returns></returns>
        public Result UpdateByResourseID(LANBEREX.DORTELOR.Entity.Resource Model)
        {
            // Author is not among the set columns, so editing never changes who the row belongs
            // to.
            string sql = @"update Resource set Permission=@Permission,ResourseType=@ResourseType,ResourseTitle=@ResourseTitle,ResourseContent=@ResourseContent,Attachment=@Attachment 
                           where ResourceID=@ResourceID";
            SqlParameter[] parameters = new SqlParameter[6] { 
              this.AddSqlParameter("@Permission",Model.Permission,DbType.Int32)
              ,this.AddSqlParameter("@ResourseType",Model.ResourseType,DbType.Int32)
              ,this.AddSqlParameter("@ResourseTitle",Model.ResourseTitle,DbType.String)
              ,this.AddSqlParameter("@ResourseContent",Model.ResourseContent,DbType.String)
              ,this.AddSqlParameter("@Attachment",Model.Attachment,DbType.String)
              ,this.AddSqlParameter("@ResourceID",Model.ResourceID,DbType.Int32)
            };
            return this.ExecuteNonQuery(sql, parameters);
        }

    }
}
