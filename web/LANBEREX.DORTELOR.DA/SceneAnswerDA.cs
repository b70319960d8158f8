/*
 * Saves a student's answers to a scene's questions and reads them back for students and teachers.
 * AddAnswer writes one insert or update per answered question and then calls
 * P_SceneAnswer_GetScore, all as one command inside a transaction on its own connection, so the
 * answers and the scoring either all take effect or none do. The other methods are lookups keyed
 * by scene, question, user and course.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 答题数据访问类
    /// </summary>
    public class SceneAnswerDA:BaseDA
    {
        /// <summary>
        /// 添加答案信息
        /// </summary>
        /// <param name="Answers"></param>
        public Result AddAnswer(Dictionary<int, string> Answers, int UserID, bool ExecuteType, int SceneID, int CourseID)
        {
            Result result = new Result();
            using (SqlConnection sqlcon = new SqlConnection(MyConfig.ConnectionString))
            {
                sqlcon.Open();
                using (SqlTransaction transaction = sqlcon.BeginTransaction())
                { 
                    try
                    {
                        if (Answers != null)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (int key in Answers.Keys)
                            {
                                // ExecuteType true inserts new answers; false updates existing
                                // ones matched on user, question, scene and course, and an update
                                // whose row does not exist changes nothing.
                                if (ExecuteType)
                                {
                                    // Answer text is put inline with each single quote doubled and
                                    // null treated as empty, so it's is written as 'it''s'; the ID
                                    // values are ints and are formatted directly.
                                    sb.AppendFormat(@"insert into SceneAnswer(UserID,SceneQuestionID,SceneID,AnSwer,CourseID) values({0},{1},{2},'{3}',{4});"
                                    , UserID, key, SceneID, (Answers[key] ?? "").Replace("'", "''"), CourseID);
                                }
                                else
                                {
                                    sb.AppendFormat(@"update SceneAnswer set AnSwer='{0}' where UserID={1} and SceneQuestionID={2} and SceneID={3} and CourseID={4};"
                                    , (Answers[key] ?? "").Replace("'", "''"), UserID, key, SceneID,CourseID);
                                }
                            }
                            // The score procedure comes last so it runs after the answers written
                            // earlier in the same batch; with an empty dictionary it is the only
                            // statement executed.
                            sb.AppendFormat("EXEC P_SceneAnswer_GetScore {0},{1},{2};", UserID, CourseID, SceneID);
                            using (SqlCommand cmd = new SqlCommand(sb.ToString(), sqlcon, transaction))
                            {
                                cmd.ExecuteNonQuery();
                            }
                            // Commit happens only after the whole batch ran; any exception goes to
                            // the catch, which rolls back and passes the exception message out in
                            // the Result.
                            transaction.Commit();
                            result.Success = true;
                        }
                        else
                        {
                            // Null Answers runs no SQL, and the transaction is disposed without a
                            // commit.
                            result.Success = false;
                            result.Message = "没有可执行的语句!!!";
                        }
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        result.Success = false;
                        result.Message = ex.Message;
                    }
                    finally
                    {
                        sqlcon.Close();
                        sqlcon.Dispose();
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// 学生是否做过答卷
        /// </summary>
        /// <param name="SceneID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public Result IsSceneAnswerBySceneID(int SceneID, int UserID)
        {
            string sql = "select count(1) from SceneAnswer where SceneID=@SceneID and UserID=@UserID";
            SqlParameter[] parameters = new SqlParameter[2] { 
            this.AddSqlParameter("@SceneID",SceneID,DbType.Int32)
            ,this.AddSqlParameter("@UserID",UserID,DbType.Int32)
            };
            // Returns ExecuteScalar's Result unchanged; the caller reads this user's answer count
            // for the scene from it.
            return this.ExecuteScalar(sql, parameters);
        }
        /// <summary>
        /// 获取答案
        /// </summary>
        /// <param name="SceneQuestionID"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string GetAnswerBySceneQuestionID(int SceneQuestionID, int UserID)
        {
            // The query does not filter on SceneID or CourseID, so it covers answers to this
            // question in any scene or course.
            string sql = "select Answer from SceneAnswer where SceneQuestionID=@SceneQuestionID and UserID=@UserID";
            SqlParameter[] parameters = new SqlParameter[2] { 
            this.AddSqlParameter("@SceneQuestionID",SceneQuestionID,DbType.Int32)
            ,this.AddSqlParameter("@UserID",UserID,DbType.Int32)
            };
            Result result = this.ExecuteScalar(sql, parameters);
            // A failed call and a null Tag both give "", so an empty string does not separate a
            // missing answer from an error.
            if (result.Success)
            {
                if (result.Tag!=null)
                {
                    return result.Tag.ToString();
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 获取答卷详情
        /// </summary>
        /// <param name="TeacherID"></param>
        /// <param name="strWhere">条件</param>
        /// <returns></returns>
        public DataSet GetAnSwerListByTeacherID(int TeacherID, string strWhere)
        {
            // Derived table C reduces answers to one row per distinct user, scene and course, so
            // each answer sheet appears once; only users in teams taught by @TeacherID are kept.
            string sql = @"select A.Name as SceneName, B.CourseName, D.TeamName, E.UserName, E.UserNo, C.UserID, C.SceneID, C.CourseID from 
                            Scene A, Course B, 
	                            (select distinct UserID, SceneID, CourseID from SceneAnswer) C,
	                            Team D, [User] E where A.ID = C.SceneID and B.CourseID = C.CourseID and
	                            B.TeamID = D.TeamID and C.UserID = E.UserID and C.UserID in (select F.UserID from [User] F 
			                             where F.TeamID in (select I.TeamID from TeamTeacher I where I.TeacherID=@TeacherID)) ";
            // strWhere follows the last condition directly, so it must begin with " and " or
            // another clause keyword.
            if (!string.IsNullOrEmpty(strWhere))
            {
                sql += strWhere;
            }
            SqlParameter[] parameters = new SqlParameter[1] { this.AddSqlParameter("@TeacherID", TeacherID, DbType.Int32)};
            return this.ExecuteReturnDS(sql, parameters);
        }

        /// <summary>
        /// 获取答卷详情
        /// </summary>
        /// <param name="SceneQuestionID"></param>
        /// <param name="UserID"></param>
        /// <param name="SceneID"></param>
        /// <param name="CourseID"></param>
        /// <returns></returns>
        public DataSet GetAnSwerByStrWhere(int SceneQuestionID, int UserID, int SceneID, int CourseID)
        {
            // Takes no where text despite the method name; it filters on exactly the four IDs
            // given.
            string sql = @"select AnSwer from SceneAnswer where SceneQuestionID=@SceneQuestionID and UserID=@UserID and SceneID=@SceneID and CourseID=@CourseID";
                            
            SqlParameter[] parameters = new SqlParameter[4] { 
                this.AddSqlParameter("@SceneQuestionID", SceneQuestionID, DbType.Int32),
                this.AddSqlParameter("@UserID",UserID,DbType.Int32),
                this.AddSqlParameter("@SceneID",SceneID,DbType.Int32),
                this.AddSqlParameter("@CourseID",CourseID,DbType.Int32)
            };
            return this.ExecuteReturnDS(sql, parameters);
        }
    }
}
