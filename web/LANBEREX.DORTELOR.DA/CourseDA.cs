/*
 * Reads and writes rows of the Course table, with each public method building one SQL statement or
 * stored-procedure call and passing it with its parameters to the BaseDA execution helpers. List
 * queries return raw DataSets for display, with team and type names pulled in through correlated
 * subqueries. GetModel maps a single row into a Course entity. Course state is an integer column:
 * GetModel maps the values 0 to 4 onto CourseEnum, and several queries filter on it, treating 3 as
 * finished and 1 or 2 as running. CourseDA declares no fields of its own, so its methods can be
 * called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using LANBEREX.DORTELOR.Entity;
namespace LANBEREX.DORTELOR.DA
{
    public class CourseDA : BaseDA
    {
        /// <summary>
        /// 根据用户编号得到列表
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataSet GetCourseListByUserID(int UserID, bool IsRecord)
        {
            // Both query texts select the same columns and differ only in the state test. With
            // IsRecord false the list holds every course of the user whose CourseState is not 3;
            // with IsRecord true it holds only those in state 3. Section comes back as a text
            // label around the number, so Section 2 becomes 第2节. TeamName and TypeName are NULL
            // when the referenced Team or Types row does not exist.
            string strSql = "select A.CourseID,(select B.TeamName from Team B where B.TeamID=A.TeamID) as TeamName,A.CourseName,('第'+ convert(varchar,A.Section)+'节') as Section,A.CourseState,A.StartDate,A.EndDate,A.GroupMode,(select TypesName from Types C where C.TypesID=A.TypesID) as TypeName from Course A where UserID=@UserID and CourseState<>3";
            if (IsRecord)
            {
                strSql = "select A.CourseID,(select B.TeamName from Team B where B.TeamID=A.TeamID) as TeamName,A.CourseName,('第'+ convert(varchar,A.Section)+'节') as Section,A.CourseState,A.StartDate,A.EndDate,A.GroupMode,(select TypesName from Types C where C.TypesID=A.TypesID) as TypeName from Course A where UserID=@UserID and CourseState=3";
            }
            SqlParameter[] parameters = {
					AddSqlParameter("@UserID", UserID,DbType.Int32)};
            return this.ExecuteReturnDS(strSql, parameters);
        }
        /// <summary>
        /// 根据条件得到实训列表
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataSet GetCourseRecordListByWhere(int UserID,string KeyWord)
        {
            // Lists the same finished courses as GetCourseListByUserID with IsRecord true, but
            // TypeName comes before GroupMode in the column order. When KeyWord is not null or
            // empty it is spliced in verbatim after " and ", so it must be a complete SQL
            // condition over the columns of Course A, for example A.CourseName like '%x%'.
            string strSql = "select A.CourseID,(select B.TeamName from Team B where B.TeamID=A.TeamID) as TeamName,A.CourseName,('第'+ convert(varchar,A.Section)+'节') as Section,A.CourseState,A.StartDate,A.EndDate,(select TypesName from Types C where C.TypesID=A.TypesID) as TypeName,A.GroupMode from Course A where UserID=@UserID and CourseState=3" + (string.IsNullOrEmpty(KeyWord) ? "" : " and " + KeyWord);
            SqlParameter[] parameters = {
					AddSqlParameter("@UserID", UserID,DbType.Int32)};
            return this.ExecuteReturnDS(strSql, parameters);
        }
        /// <summary>
        /// 根据学生编号得到实训信息
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public DataSet GetCourseByStudentID(int UserID)
        {
            // Finds the courses of the team the given user belongs to. If the user row is missing
            // or its TeamID is NULL, the subquery yields NULL, no course matches and the table
            // comes back empty.
            string strSql = "select CourseID,CourseName from Course where TeamID =(select TeamID from [User] where UserID=@UserID)";
            SqlParameter[] parameters = {
					AddSqlParameter("@UserID", UserID,DbType.Int32)};
            return this.ExecuteReturnDS(strSql, parameters);
        }
        /// <summary>
        /// 根据教师编号得到列表（下级直接列表）
        /// </summary>
        /// <param name="TeacherID"></param>
        /// <returns></returns>
        public DataSet GetCourseByTeacherID(int TeacherID)
        {
            // Unlike the student lookup, IN lets a teacher linked to several teams through
            // TeamTeacher get the courses of all of them. A teacher with no links gets an empty
            // table.
            string strSql = "select CourseID,CourseName from Course where TeamID in (select TeamID from TeamTeacher where TeacherID=@TeacherID)";
            SqlParameter[] parameters = {
					AddSqlParameter("@TeacherID", TeacherID,DbType.Int32)};
            return this.ExecuteReturnDS(strSql, parameters);
        }

        /// <summary>
        /// 得到指定班级的下一个节次
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="iTeamID"></param>
        /// <returns></returns>
        public int GetSection(int UserID, int iTeamID)
        {
            // Counts this user's courses for the team that have a non-null Section, then adds one.
            // A team with three such courses gives 4, and a team with none gives 1, because COUNT
            // returns 0 rather than NULL when no rows match.
            string strSql = @"SELECT ISNULL(COUNT(SECTION) + 1,1) SECTION FROM Course WHERE USERID=@USERID AND TeamID=@TeamID";
            SqlParameter[] parameters = {
					AddSqlParameter("@UserID", UserID,DbType.Int32),
                     AddSqlParameter("@TeamID", iTeamID,DbType.Int32),};
            DataSet ds = this.ExecuteReturnDS(strSql, parameters);
            // The aggregate always yields exactly one row with one column, so the value is read by
            // position and parsed from its string form.
            return int.Parse(ds.Tables[0].Rows[0][0].ToString());
        }


        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result AddCourse(Course model)
        {
            // Inserts the fourteen listed columns and, in the same batch, selects @@IDENTITY. The
            // only result set is therefore the identity the insert just generated, which is what
            // ExecuteScalar receives. CourseID, StartDate and EndDate are not in the column list
            // and are left to the table.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Course(");
            strSql.Append("TeamID,SceneID,UserID,TypesID,CourseName,OperationLog,Content,Report,Performance,Section,GroupMode,CourseState,Groups,Description)");
            strSql.Append(" values (");
            strSql.Append("@TeamID,@SceneID,@UserID,@TypesID,@CourseName,@OperationLog,@Content,@Report,@Performance,@Section,@GroupMode,@CourseState,@Groups,@Description)");
            strSql.Append(";select @@IDENTITY");
            // Values are assigned by array index below, so the order of this array must match the
            // index used for each property. Inserting a parameter here shifts every later index.
            SqlParameter[] parameters = {
					new SqlParameter("@TeamID", SqlDbType.Int,4),
					new SqlParameter("@SceneID", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@TypesID", SqlDbType.Int,4),
					new SqlParameter("@CourseName", SqlDbType.VarChar,50),
					new SqlParameter("@OperationLog", SqlDbType.Int,4),
					new SqlParameter("@Content", SqlDbType.Int,4),
					new SqlParameter("@Report", SqlDbType.Int,4),
					new SqlParameter("@Performance", SqlDbType.Int,4),
					new SqlParameter("@Section", SqlDbType.Int,4),
					new SqlParameter("@GroupMode", SqlDbType.Bit,1),
					new SqlParameter("@CourseState", SqlDbType.Int,4),
                    new SqlParameter("@Groups", SqlDbType.Int,4),
                    new SqlParameter("@Description", SqlDbType.Text)};
            parameters[0].Value = model.TeamID;
            parameters[1].Value = model.SceneID;
            parameters[2].Value = model.UserID;
            parameters[3].Value = model.TypesID;
            parameters[4].Value = model.CourseName;
            parameters[5].Value = model.OperationLog;
            parameters[6].Value = model.Content;
            parameters[7].Value = model.Report;
            parameters[8].Value = model.Performance;
            parameters[9].Value = model.Section;
            parameters[10].Value = model.GroupMode;
            parameters[11].Value = model.CourseState;
            parameters[12].Value = model.Groups;
            parameters[13].Value = model.Description;
            Result Flag = this.ExecuteScalar(strSql.ToString(), parameters);
            return Flag;
        }
        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public Result UpdateCourse(Course model)
        {
            // Overwrites every editable column of the course from the model. On every call it also
            // stamps both StartDate and EndDate with the server's current time. CourseState is not
            // in the SET list, so state changes go through UpdateCourseState instead.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Course set ");
            strSql.Append("TeamID=@TeamID,");
            strSql.Append("SceneID=@SceneID,");
            strSql.Append("UserID=@UserID,");
            strSql.Append("TypesID=@TypesID,");
            strSql.Append("CourseName=@CourseName,");
            strSql.Append("OperationLog=@OperationLog,");
            strSql.Append("Content=@Content,");
            strSql.Append("Report=@Report,");
            strSql.Append("Performance=@Performance,");
            strSql.Append("StartDate=GetDate(),");
            strSql.Append("EndDate=GetDate(),");
            strSql.Append("Section=@Section,");
            strSql.Append("GroupMode=@GroupMode,");
            strSql.Append("Groups=@Groups,");
            strSql.Append("Description=@Description");
            strSql.Append(" where CourseID=@CourseID ");
            // Here @CourseID sits at index 0, every other field is one place later than in
            // AddCourse, and there is no CourseState entry. The assignments below depend on this
            // exact order.
            SqlParameter[] parameters = {
					new SqlParameter("@CourseID", SqlDbType.Int,4),
					new SqlParameter("@TeamID", SqlDbType.Int,4),
					new SqlParameter("@SceneID", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@TypesID", SqlDbType.Int,4),
					new SqlParameter("@CourseName", SqlDbType.VarChar,50),
					new SqlParameter("@OperationLog", SqlDbType.Int,4),
					new SqlParameter("@Content", SqlDbType.Int,4),
					new SqlParameter("@Report", SqlDbType.Int,4),
					new SqlParameter("@Performance", SqlDbType.Int,4),
					new SqlParameter("@Section", SqlDbType.Int,4),
					new SqlParameter("@GroupMode", SqlDbType.Bit,1),
                    new SqlParameter("@Groups", SqlDbType.Int,4),
                    new SqlParameter("@Description", SqlDbType.Text)};
            parameters[0].Value = model.CourseID;
            parameters[1].Value = model.TeamID;
            parameters[2].Value = model.SceneID;
            parameters[3].Value = model.UserID;
            parameters[4].Value = model.TypesID;
            parameters[5].Value = model.CourseName;
            parameters[6].Value = model.OperationLog;
            parameters[7].Value = model.Content;
            parameters[8].Value = model.Report;
            parameters[9].Value = model.Performance;
            parameters[10].Value = model.Section;
            parameters[11].Value = model.GroupMode;
            parameters[12].Value = model.Groups;
            parameters[13].Value = model.Description;
            Result Flag = this.ExecuteNonQuery(strSql.ToString(), parameters);
            return Flag;
        }
        /// <summary>
        /// 获得实训信息
        /// </summary>
        /// <param name="CourseID"></param>
        /// <returns></returns>
        public Course GetModel(int CourseID)
        {
            // TOP 1 keeps a single row. SceneName is read from Scene by its id and TeamName from
            // Team; each is NULL when the referenced row is missing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" select  top 1 CourseID,TeamID,SceneID,UserID,TypesID,CourseName,OperationLog,Content,Report,Performance,StartDate,EndDate,Section,GroupMode,CourseState,Groups,Description, ");
            strSql.Append(" (select name from Scene s where s.id=c.SceneID) SceneName, ");
            strSql.Append(" (select TeamName from Team t where t.TeamID=c.TeamID) TeamName ");
            strSql.Append(" from Course c where CourseID=@CourseID ");
            SqlParameter[] parameters = {
					new SqlParameter("@CourseID", SqlDbType.Int,4)			};
            parameters[0].Value = CourseID;
            Course model = new Course();
            DataSet ds = this.ExecuteReturnDS(strSql.ToString(), parameters);
            // When no course matches, the method returns null rather than an empty Course, so
            // callers must check for null.
            if (ds.Tables[0].Rows.Count > 0)
            {

                // A NULL column converts to an empty string through ToString. Each numeric or date
                // field is therefore parsed only when non-empty and otherwise keeps the value a
                // new Course starts with.
                if (ds.Tables[0].Rows[0]["CourseID"].ToString() != "")
                {
                    model.CourseID = int.Parse(ds.Tables[0].Rows[0]["CourseID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["SceneName"].ToString() != "")
                {
                    model.SceneName = ds.Tables[0].Rows[0]["SceneName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["TeamName"].ToString() != "")
                {
                    model.TeamName = ds.Tables[0].Rows[0]["TeamName"].ToString();
                }
                if (ds.Tables[0].Rows[0]["TeamID"].ToString() != "")
                {
                    model.TeamID = int.Parse(ds.Tables[0].Rows[0]["TeamID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["SceneID"].ToString() != "")
                {
                    model.SceneID = int.Parse(ds.Tables[0].Rows[0]["SceneID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["TypesID"].ToString() != "")
                {
                    model.TypesID = int.Parse(ds.Tables[0].Rows[0]["TypesID"].ToString());
                }
                // CourseName is copied without the empty check, so a NULL name becomes an empty
                // string instead of staying at the default; Description below is handled the same
                // way.
                model.CourseName = ds.Tables[0].Rows[0]["CourseName"].ToString();
                if (ds.Tables[0].Rows[0]["OperationLog"].ToString() != "")
                {
                    model.OperationLog = int.Parse(ds.Tables[0].Rows[0]["OperationLog"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Content"].ToString() != "")
                {
                    model.Content = int.Parse(ds.Tables[0].Rows[0]["Content"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Report"].ToString() != "")
                {
                    model.Report = int.Parse(ds.Tables[0].Rows[0]["Report"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Performance"].ToString() != "")
                {
                    model.Performance = int.Parse(ds.Tables[0].Rows[0]["Performance"].ToString());
                }
                if (ds.Tables[0].Rows[0]["StartDate"].ToString() != "")
                {
                    // The date is parsed back from its string form, which works because DataRow
                    // values are turned into text and read again under the same current culture.
                    model.StartDate = DateTime.Parse(ds.Tables[0].Rows[0]["StartDate"].ToString());
                }
                if (ds.Tables[0].Rows[0]["EndDate"].ToString() != "")
                {
                    model.EndDate = DateTime.Parse(ds.Tables[0].Rows[0]["EndDate"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Section"].ToString() != "")
                {
                    model.Section = int.Parse(ds.Tables[0].Rows[0]["Section"].ToString());
                }
                if (ds.Tables[0].Rows[0]["GroupMode"].ToString() != "")
                {
                    // A bit column reads back as a Boolean whose text is "True" or "False", so the
                    // lower-cased "true" test covers it, and "1" covers the value arriving as a
                    // number. Any other non-empty text sets false.
                    if ((ds.Tables[0].Rows[0]["GroupMode"].ToString() == "1") || (ds.Tables[0].Rows[0]["GroupMode"].ToString().ToLower() == "true"))
                    {
                        model.GroupMode = true;
                    }
                    else
                    {
                        model.GroupMode = false;
                    }
                }
                if (ds.Tables[0].Rows[0]["CourseState"].ToString() != "")
                {
                    // Stored values outside 0 to 4 fall to the default branch and leave
                    // CourseState at the value a new Course starts with.
                    switch (int.Parse(ds.Tables[0].Rows[0]["CourseState"].ToString()))
                    {
                        case 0:
                            model.CourseState = CourseEnum.Building;
                            break;
                        case 1:
                            model.CourseState = CourseEnum.Grouping;
                            break;
                        case 2:
                            model.CourseState = CourseEnum.Process;
                            break;
                        case 3:
                            model.CourseState = CourseEnum.Finished;
                            break;
                        case 4:
                            model.CourseState = CourseEnum.Exam;
                            break;
                        default:
                            break;
                    }

                }
                if (ds.Tables[0].Rows[0]["Groups"].ToString() != "")
                {
                    model.Groups = int.Parse(ds.Tables[0].Rows[0]["Groups"].ToString());
                }
                model.Description = ds.Tables[0].Rows[0]["Description"].ToString();
                return model;
            }
            else
            {
                return null;
            }
        }

        public Result UpdateCourseState(int CourseID, int CourseState)
        {
            // Moving a course to state 3, which GetModel maps to Finished, also stamps EndDate
            // with the server time. Any other state changes only the state column.
            string strSql = "update Course set CourseState=@CourseState where CourseID=@CourseID";
            if (CourseState == 3)
            {
                strSql = "update Course set CourseState=@CourseState,EndDate=getdate() where CourseID=@CourseID";
            }
            SqlParameter[] parameters = {
					AddSqlParameter("@CourseState", CourseState,DbType.Int32),
                      AddSqlParameter("@CourseID", CourseID,DbType.Int32)};
            return this.ExecuteNonQuery(strSql.ToString(), parameters);

        }
        /// <summary>
        /// 批量删除一批数据
        /// </summary>
        public Result Dels(string ids)
        {
            // Builds one named parameter per usable id rather than pasting the caller's list into
            // the SQL. Each comma-separated piece is trimmed of spaces and single quotes, and
            // pieces that do not parse as an int are skipped. For "'5', 7,x" this gives
            // @CourseID0=5 and @CourseID1=7, and x is dropped. A null ids is treated as an empty
            // string.
            List<SqlParameter> parameters = new List<SqlParameter>();
            List<string> names = new List<string>();
            foreach (string id in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(id.Trim().Trim('\''), out value))
                {
                    // Names are numbered by how many ids have been accepted so far, not by
                    // position in the input, so skipped pieces leave no gaps.
                    string name = "@CourseID" + names.Count;
                    names.Add(name);
                    parameters.Add(AddSqlParameter(name, value, DbType.Int32));
                }
            }
            // The IN list holds only the generated parameter names, never text from ids.
            string strSql = "delete from Course where CourseID in (" + string.Join(",", names.ToArray()) + ")";
            return this.ExecuteNonQuery(strSql.ToString(), parameters.ToArray());
        }
        /// <summary>
        /// 查询学生成绩
        /// </summary>
        /// <param name="iStuID">学生编号</param>
        /// <param name="strWhere">查询条件,并带where</param>
        /// <returns>返回数据集</returns>
        public DataSet GetPerformanceByStu(int iStuID, string strWhere)
        {
            // The filter text goes to P_Performance as the string parameter @QueryString instead
            // of being concatenated into SQL here. The student id is bound as @UserID.
            SqlParameter[] parameters = {
					AddSqlParameter("@UserID", iStuID,DbType.Int32),
					AddSqlParameter("@QueryString", strWhere,DbType.String)};
            DataSet ds = ExecuteProcReturnDS("P_Performance", parameters);
            return ds;
        }
        /// <summary>
        /// 判断同班级是否存在进行中的实训
        /// </summary>
        /// <param name="CourseID"></param>
        /// <returns></returns>
        public bool IsExistByCourseID(int CourseID)
        {
            // Counts the courses that share the given course's team and are in state 1 or 2, which
            // GetModel maps to Grouping and Process. The given course counts too, so the result is
            // true whenever it is itself in state 1 or 2. A CourseID with no row makes the
            // subquery NULL and the count 0, giving false.
            string strSql = "select count(1) from Course where TeamID=(select TeamID from Course where CourseID=@CourseID) and (CourseState=1 or CourseState=2)";
            SqlParameter[] parameters = {
					AddSqlParameter("@CourseID", CourseID,DbType.Int32)};
            int count=ExecuteScalarCount(strSql, parameters);
            return count > 0;
        }
        /// <summary>
        /// 根据条件得到所有学生成绩
        /// </summary>
        /// <param name="TeacherID"></param>
        /// <param name="iClassID"></param>
        /// <param name="iCourseID"></param>
        /// <returns></returns>
        public DataSet GetPerformanceList(int TeacherID, int iClassID, int iCourseID)
        {
            // These names, including @curseID, must match the parameter names of the
            // GetPerformanceList procedure. The class id is passed in as @teamID.
            SqlParameter[] parameters = {
					AddSqlParameter("@teacherID", TeacherID,DbType.Int32),
					AddSqlParameter("@teamID", iClassID,DbType.Int32),
					AddSqlParameter("@curseID", iCourseID,DbType.Int32)};
            DataSet ds = ExecuteProcReturnDS("GetPerformanceList", parameters);
            return ds;
        }
    }
}
