/*
 * Stores and reads training scenes in the Scene table. Writes go through AddScene, EditScene and
 * the two delete methods. Reads either map a single row into a Scene object or return a DataSet
 * with the type name from the Types table, for list pages. GetSceneByUser and GetSceneID reach
 * Scene through Course and CourseGroup, picking the scene of a course whose group includes the
 * user and whose CourseState is 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    public class SceneDA : BaseDA
    {
        #region 公共方法
        public Result AddScene(Scene scene)
        {
            // AddDate comes from the server clock via getdate(), and the batch ends with select
            // @@identity, so the scalar it yields is the ID generated by this insert.
            string strSql = "insert into Scene(Name, Province, City, Describe, TypesID, UserID, AddDate, DataID,Preapproval) values(@Name, @Province, @City, @Describe, @TypesID,@UserID,  getdate(), @DataID,@Preapproval);";
            strSql += "select @@identity";
            SqlParameter[] paras = new SqlParameter[8];
            paras[0] = base.AddSqlParameter("@Name", scene.Name,DbType.String);
            paras[1] = base.AddSqlParameter("@Province", scene.Province, DbType.String);
            paras[2] = base.AddSqlParameter("@City", scene.City, DbType.String);
            paras[3] = base.AddSqlParameter("@Describe", scene.Describe, DbType.String);
            paras[4] = base.AddSqlParameter("@TypesID", scene.TypesID, DbType.Int32);
            paras[5] = base.AddSqlParameter("@UserID", scene.UserID, DbType.Int32);
            paras[6] = base.AddSqlParameter("@DataID", scene.DataID, DbType.String);
            paras[7] = base.AddSqlParameter("@Preapproval", scene.Preapproval, DbType.String);
            Result val = ExecuteScalar(strSql, paras);
            return val;
        }
        public Result EditScene(Scene scene)
        {
            // AddDate is reset to the server time on every edit, and DataID keeps its stored value
            // because it is not in the SET list.
            string strSql = "update Scene set Name=@Name, Province=@Province, City=@City, Describe=@Describe, TypesID=@TypesID, UserID=@UserID, AddDate=getdate(), Preapproval=@Preapproval";
            strSql = strSql + " where ID = " + scene.ID;
            SqlParameter[] paras = new SqlParameter[7];
            paras[0] = base.AddSqlParameter("@Name", scene.Name, DbType.String);
            paras[1] = base.AddSqlParameter("@Province", scene.Province, DbType.String);
            paras[2] = base.AddSqlParameter("@City", scene.City, DbType.String);
            paras[3] = base.AddSqlParameter("@Describe", scene.Describe, DbType.String);
            paras[4] = base.AddSqlParameter("@TypesID", scene.TypesID, DbType.Int32);
            paras[5] = base.AddSqlParameter("@UserID", scene.UserID, DbType.Int32);
            paras[6] = base.AddSqlParameter("@Preapproval", scene.Preapproval, DbType.String);
        
            Result val = ExecuteScalar(strSql, paras);
            return val;
        }
        public Scene GetScene(int sceneID)
        {
            string strSql = "select ID, Name, Province, City, Describe, TypesID from Scene where ID = @SceneID";
            SqlParameter[] paras = new SqlParameter[1];
            paras[0] = base.AddSqlParameter("@SceneID", sceneID, DbType.Int32);
            DataSet ds = ExecuteReturnDS(strSql, paras);
            Scene val = null;
            // Returns null when no row matches, and maps only the first row. A NULL ID or TypesID
            // reads as an empty string and makes int.Parse throw.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                val = new Scene();
                val.ID = int.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
                val.Name = ds.Tables[0].Rows[0]["Name"].ToString();
                val.Province = ds.Tables[0].Rows[0]["Province"].ToString();
                val.City = ds.Tables[0].Rows[0]["City"].ToString();
                val.Describe = ds.Tables[0].Rows[0]["Describe"].ToString();
                val.TypesID = int.Parse(ds.Tables[0].Rows[0]["TypesID"].ToString());
            }
            return val;
        }
        public Scene GetSceneByUser(int userID)
        {
            // The subquery can match several scenes when the user is in more than one active
            // course. With no ORDER BY, which of them comes first, and so is returned, is not
            // fixed.
            string strSql = "select ID, Name, Province, City, Describe, TypesID from Scene where ID in(select A.SceneID from Course A, CourseGroup B where A.CourseID = B.CourseID \tand B.UserID = @UserID \tand CourseState = 1 )";
            SqlParameter[] paras = new SqlParameter[1];
            paras[0] = base.AddSqlParameter("@UserID", userID, DbType.Int32);
            DataSet ds = ExecuteReturnDS(strSql, paras);
            Scene result = null;
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                result = new Scene();
                result.ID = int.Parse(ds.Tables[0].Rows[0]["ID"].ToString());
                result.Name = ds.Tables[0].Rows[0]["Name"].ToString();
                result.Province = ds.Tables[0].Rows[0]["Province"].ToString();
                result.City = ds.Tables[0].Rows[0]["City"].ToString();
                result.Describe = ds.Tables[0].Rows[0]["Describe"].ToString();
                result.TypesID = int.Parse(ds.Tables[0].Rows[0]["TypesID"].ToString());
            }
            return result;
        }
        public DataSet GetSceneListByUserID(int UserID)
        {
            // Rows with UserID -1 are returned to every caller together with the caller's own
            // rows, newest AddDate first. TypeName is looked up from Types for each row.
            string strSql = "select A.ID,A.Name,A.Province,A.City,A.Describe,A.TypesID,A.UserID, (select B.TypesName from Types B where B.TypesID=A.TypesID) as TypeName,AddDate from Scene A where UserID=-1 or UserID=@UserID order by AddDate desc";
            SqlParameter[] paras = new SqlParameter[1];
            paras[0] = base.AddSqlParameter("@UserID", UserID, DbType.Int32);
            return ExecuteReturnDS(strSql, paras);
        }
         public DataSet GetSceneListByKeyWord(int UserID,string KeyWord)
        {
            // Gives the same list as GetSceneListByUserID, narrowed to names that contain the
            // keyword. A null keyword becomes an empty string, which gives the pattern '%%' and
            // matches every non-null Name.
            string strSql = "select A.ID,A.Name,A.Province,A.City,A.Describe,A.TypesID,A.UserID, (select B.TypesName from Types B where B.TypesID=A.TypesID) as TypeName,AddDate from Scene A where (UserID=-1 or UserID=@UserID)  and [Name] like '%' + @KeyWord + '%' order by AddDate desc";
            SqlParameter[] paras = new SqlParameter[2];
            paras[0] = base.AddSqlParameter("@UserID", UserID, DbType.Int32);
            paras[1] = new SqlParameter("@KeyWord", (object)KeyWord ?? string.Empty);
            return ExecuteReturnDS(strSql, paras);
        }

        public Result Del(int id)
         {
            // Deletes the single scene row by its key; rows in other tables that refer to it, such
            // as SceneQuestion, are not touched by this statement.
            string sql = "delete from Scene where ID=@ID";
            SqlParameter[] paras = new SqlParameter[1];
            paras[0] = base.AddSqlParameter("@ID", id, DbType.Int32);
            return ExecuteNonQuery(sql,paras);
        }
         public Result Dels(string ids)
         {
             List<string> idList = new List<string>();
             // Each comma-separated piece is parsed as an integer and written back out, so only
             // integer text reaches the SQL. For example, " 3, x,7" becomes "3,7" and the
             // non-numeric piece is dropped.
             foreach (string part in (ids ?? string.Empty).Split(','))
             {
                 int value;
                 if (int.TryParse(part.Trim(), out value))
                 {
                     idList.Add(value.ToString());
                 }
             }
             // With no valid IDs the clause becomes "in (NULL)", which matches no row. Nothing is
             // deleted, and the SQL does not fail on empty parentheses.
             string sql = "delete from Scene where ID in (" + (idList.Count == 0 ? "NULL" : string.Join(",", idList)) + ")";
            
             return ExecuteNonQuery(sql);
         }
        /// <summary>
        /// 获取角色受训场景ID
        /// </summary>
        /// <returns></returns>
         public int GetSceneID(int studentID)
        {
            string sql = "select SceneID from Course A, CourseGroup B where A.CourseID = B.CourseID\tand B.UserID = @UserID and A.CourseState = 1";
            SqlParameter[] paras = new SqlParameter[1];
            paras[0] = base.AddSqlParameter("@UserID", studentID, DbType.Int32);

            object obj = ExecuteScalarObject(sql,paras);

            // Returns -1 when the query yields no row. A NULL SceneID reaches TryParse as an empty
            // string, and a failed parse sets result to 0, so 0 and -1 mean different empty cases.
            int result = -1;
            if (obj != null)
            {
                int.TryParse(obj.ToString(), out result);
            }

            return result;          
        }

        #endregion
    }
}
