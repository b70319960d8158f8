/*
 * Manages multiple-choice questions tied to scenes in the SceneQuestion table; each question has
 * its text, four options and an answer. Single questions are inserted, updated and deleted by ID,
 * and GetModel reads one back into a SceneQuestion with the author's user name and the scene name
 * taken from related tables. Lists come back as DataSets, filtered by scene, by the scenes of a
 * user's courses, or paged through PaginationDA.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    public class SceneQuestionDA : BaseDA
    {
        /// <summary>
        /// 添加场景题库
        /// </summary>
        /// <param name="model"></param>
        public Result AddSceneQuestion(SceneQuestion model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SceneQuestion(");
            strSql.Append("UserID,SceneID,Question,OptionA,OptionB,OptionC,OptionD,Answer)");
            strSql.Append(" values (");
            // AddDate is not in the column list, so this insert leaves its value to the database.
            strSql.Append("@UserID,@SceneID,@Question,@OptionA,@OptionB,@OptionC,@OptionD,@Answer)");
            strSql.Append(";select @@IDENTITY");
            // The declared sizes limit the text sent: 100 for Question, 500 for each option and 10
            // for Answer.
            SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@SceneID", SqlDbType.Int,4),
					new SqlParameter("@Question", SqlDbType.VarChar,100),
					new SqlParameter("@OptionA", SqlDbType.VarChar,500),
					new SqlParameter("@OptionB", SqlDbType.VarChar,500),
					new SqlParameter("@OptionC", SqlDbType.VarChar,500),
					new SqlParameter("@OptionD", SqlDbType.VarChar,500),
					new SqlParameter("@Answer", SqlDbType.VarChar,10)};
            parameters[0].Value = model.UserID;
            parameters[1].Value = model.SceneID;
            parameters[2].Value = model.Question;
            parameters[3].Value = model.OptionA;
            parameters[4].Value = model.OptionB;
            parameters[5].Value = model.OptionC;
            parameters[6].Value = model.OptionD;
            parameters[7].Value = model.Answer;

            Result returnResult = ExecuteNonQuery(strSql.ToString(), parameters);
            return returnResult;
        }


        /// <summary>
        /// 修改试题
        /// </summary>
        /// <param name="model"></param>
        public Result UpdateSceneQuestion(SceneQuestion model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update SceneQuestion set ");
            strSql.Append("UserID=@UserID,");
            strSql.Append("SceneID=@SceneID,");
            strSql.Append("Question=@Question,");
            strSql.Append("OptionA=@OptionA,");
            strSql.Append("OptionB=@OptionB,");
            strSql.Append("OptionC=@OptionC,");
            strSql.Append("OptionD=@OptionD,");
            strSql.Append("Answer=@Answer");
            // Every column, including UserID and SceneID, is overwritten. The caller must pass a
            // fully filled model, not just the changed fields.
            strSql.Append(" where SceneQuestionID=@SceneQuestionID ");
            // Parameters are matched by name, so SceneQuestionID can come first in the array even
            // though it is last in the SQL. The Value assignments below must follow this array
            // order, not the SQL order.
            SqlParameter[] parameters = {
					new SqlParameter("@SceneQuestionID", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@SceneID", SqlDbType.Int,4),
					new SqlParameter("@Question", SqlDbType.VarChar,100),
					new SqlParameter("@OptionA", SqlDbType.VarChar,500),
					new SqlParameter("@OptionB", SqlDbType.VarChar,500),
					new SqlParameter("@OptionC", SqlDbType.VarChar,500),
					new SqlParameter("@OptionD", SqlDbType.VarChar,500),
					new SqlParameter("@Answer", SqlDbType.VarChar,10)};
            parameters[0].Value = model.SceneQuestionID;
            parameters[1].Value = model.UserID;
            parameters[2].Value = model.SceneID;
            parameters[3].Value = model.Question;
            parameters[4].Value = model.OptionA;
            parameters[5].Value = model.OptionB;
            parameters[6].Value = model.OptionC;
            parameters[7].Value = model.OptionD;
            parameters[8].Value = model.Answer;
            Result returnResult = ExecuteNonQuery(strSql.ToString(), parameters);
            return returnResult;
        }


        /// <summary>
        /// 根据试题ID删除试题
        /// </summary>
        public Result DeleteSceneQuestionByID(int SceneQuestionID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from SceneQuestion ");
            strSql.Append(" where SceneQuestionID=@SceneQuestionID ");
            SqlParameter[] parameters = {
					new SqlParameter("@SceneQuestionID", SqlDbType.Int,4)			};
            parameters[0].Value = SceneQuestionID;

            // Deleting an ID that does not exist runs without error and removes nothing.
            Result returnResult = ExecuteNonQuery(strSql.ToString(), parameters);

            return returnResult;
           
        }

        /// <summary>
        /// 获取SceneQuestion实体类
        /// </summary>
        public SceneQuestion GetModel(int SceneQuestionID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select SceneQuestionID,UserID,");
            // UserName and the scene Name come from correlated subqueries. A question whose user
            // or scene row is gone still loads, with those fields empty.
            strSql.Append(" (select UserName from [user] u where u.userid= q.userid) UserName,");
            strSql.Append(" (select Name from Scene s where s.ID= q.SceneID) Name,");
            strSql.Append(" SceneID,AddDate,Question,OptionA,OptionB,OptionC,OptionD,Answer from SceneQuestion q");
            strSql.Append(" where SceneQuestionID=@SceneQuestionID");
            SqlParameter[] parameters = {
					new SqlParameter("@SceneQuestionID", SqlDbType.Int,4)			};
            parameters[0].Value = SceneQuestionID;

            SceneQuestion model = new SceneQuestion();
            DataSet ds = ExecuteReturnDS(strSql.ToString(), parameters);
            // Returns null when no row matches. The DataSet is expected to contain a first table.
            if (ds.Tables[0].Rows.Count > 0)
            {
               // Numeric and date columns are parsed only when their text is non-empty, because a
               // NULL column reads as an empty string. Fields that are skipped keep the model's
               // default values.
               if (ds.Tables[0].Rows[0]["SceneQuestionID"].ToString()!="")
                {
                    model.SceneQuestionID=int.Parse(ds.Tables[0].Rows[0]["SceneQuestionID"].ToString());
                }
               if (ds.Tables[0].Rows[0]["UserID"].ToString()!="")
                {
                    model.UserID=int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
                }
               
               if (ds.Tables[0].Rows[0]["SceneID"].ToString()!="")
                {
                    model.SceneID=int.Parse(ds.Tables[0].Rows[0]["SceneID"].ToString());
                }
               if (ds.Tables[0].Rows[0]["AddDate"].ToString()!="")
                {
                    model.AddDate=DateTime.Parse(ds.Tables[0].Rows[0]["AddDate"].ToString());
                }
               model.UserName=ds.Tables[0].Rows[0]["UserName"].ToString();
               model.SceneName=ds.Tables[0].Rows[0]["Name"].ToString();
               model.Question=ds.Tables[0].Rows[0]["Question"].ToString();
               model.OptionA=ds.Tables[0].Rows[0]["OptionA"].ToString();
               model.OptionB=ds.Tables[0].Rows[0]["OptionB"].ToString();
               model.OptionC=ds.Tables[0].Rows[0]["OptionC"].ToString();
               model.OptionD=ds.Tables[0].Rows[0]["OptionD"].ToString();
               model.Answer=ds.Tables[0].Rows[0]["Answer"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetQuestionPage(int p_iPage,int p_iPageSize,string p_strOrderBy,string strWhere,int iSceneID)
        {
            StringBuilder strSql = new StringBuilder();
            // The scene filter is written into the text from an int, and any extra condition in
            // strWhere is appended after AND. The LEFT JOIN keeps questions whose user row is
            // missing, with a null USERNAME. The finished query goes to PaginationDA.GetPagination
            // with the page number, page size and sort order.
            strSql.AppendFormat("SELECT SceneQuestionID, Q.UserID, SceneID, AddDate, Question, OptionA, OptionB, OptionC, OptionD, Answer,USERNAME FROM SceneQuestion Q LEFT JOIN [USER] U ON U.USERID=Q.USERID WHERE SceneID={0}", iSceneID);
            if (!String.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" AND" + strWhere);
            }
            DataSet result = new PaginationDA().GetPagination(strSql.ToString(), p_iPage, p_iPageSize, p_strOrderBy);
            return result;
        }

        /// <summary>
        /// 获取场景试题
        /// </summary>
        /// <returns></returns>
        public DataSet GetQuestionByStudentID(int UserID)
        {
            // Unlike SceneDA.GetSceneID, this does not filter on CourseState. It returns questions
            // for the scenes of all the user's courses, which can cover several scenes.
            string sql = "select * from SceneQuestion where SceneID in (select A.SceneID from Course A, CourseGroup B where A.CourseID = B.CourseID and B.UserID=@UserID)";

            SqlParameter[] paras = { AddSqlParameter("@UserID", UserID, DbType.Int32) };
            return ExecuteReturnDS(sql, paras);
        }

        /// <summary>
        /// 获取场景试题
        /// </summary>
        /// <returns></returns>
        public DataSet GetQuestionBySceneID(int SceneID)
        {
            string sql = "select * from SceneQuestion where SceneID=@SceneID";
         
            SqlParameter[] paras ={AddSqlParameter("@SceneID", SceneID, DbType.Int32) };
            return ExecuteReturnDS(sql, paras);
        }
        /// <summary>
        /// 根据SceneID获取总记录数目
        /// </summary>
        /// <returns></returns>
        public int GetSumBySceneID(int SceneID)
        {
            // count(1) always yields one row, so a scene with no questions gives 0 rather than an
            // empty result.
            string sql = "select count(1) from SceneQuestion where SceneID=@SceneID";
            SqlParameter[] paras = { AddSqlParameter("@SceneID", SceneID, DbType.Int32) };
            return ExecuteScalarCount(sql, paras);
        }
    }
}
