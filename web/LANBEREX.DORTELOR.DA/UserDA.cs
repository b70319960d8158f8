/*
 * Reads and writes rows of the [User] table and the linked DA_RoleConfig and DA_Authority tables
 * through the ExecuteNonQuery, ExecuteReturnDS, ExecuteScalar and ExecuteScalarCount helpers
 * inherited from BaseDA, which hand back Result objects, DataSets or counts. User type (codes 1–5)
 * and account state (codes 1–3) are turned into small integers by repeated switch blocks, and
 * GetByLoginName turns them back, so those mappings must match in every method. Adding or editing
 * a teacher also rebuilds the user's DA_RoleConfig row: the user is re-read to get its UserID,
 * GetRoleIDByName looks up the role for DepName in DA_Authority, and AddRole inserts the pair.
 * SearchUserData builds one report table per role and form by reading the current school and year,
 * the user's roles, the forms each role lists and the user's rows in each form table, then
 * replacing stored department IDs with names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LANBEREX.DORTELOR.Entity;

#region NPOI用来操作excel的引用
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.Util;
#endregion
using LANBEREX.DORTELOR.DA;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 用户管理
    /// </summary>
    public class UserDA : BaseDA
    {
        /// <summary>
        /// 添加用户 
        /// </summary>
        /// <param name="user">添加的对象</param>
        /// <returns>添加是否成功</returns>
        public Result Add(Users user)
        {
            // Result starts with its constructor defaults; the duplicate branch below sets Success
            // to false and returns without writing anything.
            Result result = new Result();
            // The existence check runs first so that a LoginName already present yields a message
            // instead of a second row; the check and the insert are separate statements.
            if (IsExists(user.LoginName))
            {
                result.Success = false;
                result.Message = "用户名'" + user.LoginName + "'已经存在";
            }
            else
            {
                // UserID is not in the column list, so the database assigns it; the method reads
                // it back after the insert to link the role.
                string sql = @"insert into [User] (LoginName, LoginPassWord, UserName, UserNo, TeamID, UserType, UserSate,DepName,ErJiYuanxi,AuditLevel)
                    values(@LoginName,@LoginPassWord,@UserName,@UserNo,@TeamID,@UserType,@UserSate,@DepName,@ErJiYuanxi,@AuditLevel)";
                // The array index order matters: spa[5] and spa[6] are filled by the switch blocks
                // below, every other slot is set directly by its index.
                SqlParameter[] spa = new SqlParameter[]{new SqlParameter("@LoginName", SqlDbType.NVarChar, 50),
                new SqlParameter("@LoginPassWord", SqlDbType.NVarChar, 50),
                new SqlParameter("@UserName", SqlDbType.NVarChar, 50),
                new SqlParameter("@UserNo", SqlDbType.NVarChar, 50),
                new SqlParameter("@TeamID", SqlDbType.Int, 4),
                new SqlParameter("@UserType", SqlDbType.TinyInt, 4),
                new SqlParameter("@UserSate", SqlDbType.TinyInt, 4),
                new SqlParameter("@DepName", SqlDbType.NVarChar, 50),
                new SqlParameter("@ErJiYuanxi", SqlDbType.NVarChar, 50),
                new SqlParameter("@AuditLevel", SqlDbType.TinyInt, 4)};
                spa[0].Value = user.LoginName;
                spa[1].Value = user.LoginPassWord;
                spa[2].Value = user.UserName;
                // A null UserNo is written as an empty string, so the column gets text rather than
                // a database null.
                spa[3].Value = user.UserNo == null ? "" : user.UserNo;
                spa[4].Value = user.TeamID;
                spa[7].Value = user.DepName;
                spa[8].Value = user.ErJiYuanxi;
                // AuditLevel is passed as the enum value; GetByLoginName maps stored 0, 1 and 2
                // back to UserLevelEnum members.
                spa[9].Value = user.AuditLevel;
                // Example: UserTypeEnum.学生 is stored as 3, the same code AddBatchStudents writes
                // and GetUserNotGrourp filters on. An enum value not listed here leaves
                // spa[5].Value unset.
                switch (user.UserType)
                {
                    case UserTypeEnum.管理员:
                        spa[5].Value = 1;
                        break;
                    case UserTypeEnum.超级管理员:
                        spa[5].Value = 2;
                        break;
                    case UserTypeEnum.学生:
                        spa[5].Value = 3;
                        break;
                    case UserTypeEnum.教师:
                        spa[5].Value = 4;
                        break;
                    case UserTypeEnum.访问用户:
                        spa[5].Value = 5;
                        break;
                }
                // State codes are 1 未激活, 2 激活 and 3 冻结; VerifyPassword only lets an account with
                // code 2 log in.
                switch (user.UserSate)
                {
                    case UserSateEnum.未激活:
                        spa[6].Value = 1;
                        break;
                    case UserSateEnum.激活:
                        spa[6].Value = 2;
                        break;
                    case UserSateEnum.冻结:
                        spa[6].Value = 3;
                        break;
                }
                // The insert's outcome replaces result; the role steps that follow do not change
                // what is returned.
                result = ExecuteNonQuery(sql, spa);


                // The new row is read back by LoginName to learn the UserID the database assigned,
                // because DA_RoleConfig links users by that ID.
                DataSet ds = getdatasetByZiduan("LoginName", user.LoginName);

                // Only the first table is checked; when the read-back finds no row, no role row is
                // added and the method still returns the insert outcome.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    //为该用户新增职务
                    string userid = ds.Tables[0].Rows[0]["UserID"].ToString();
                    // Example: a DepName with no matching DA_Authority row gives an empty role ID,
                    // and AddRole still inserts the user with that empty string as the role.
                    AddRole(userid, GetRoleIDByName(user.DepName));
                }
            }
            return result;
        }


        /// <summary>
        /// ExecuteScalar puts the first column of the first row into rs.Tag; when no DA_Authority
        /// row has this 工作机构 the Tag is null and an empty string is returned.
        /// </summary>
        public string GetRoleIDByName(string roleName)
        {
            string sql = "select [角色] from [DA_Authority] where [工作机构]=@工作机构";
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@工作机构", roleName, System.Data.DbType.String);
            Result rs = ExecuteScalar(sql, spa);
            object result = rs.Tag;
            string str = string.Empty;
            if (result != null)
            {
                str = result.ToString();
            }
            return str;
        }
        /// <summary>
        /// Inserts one DA_RoleConfig link between a user ID and a role; null arguments are stored
        /// as empty strings.
        /// </summary>
        public void AddRole(string userid, string roleid)
        {
            string sql = "insert into DA_RoleConfig(教工编号,角色) values(@教工编号,@角色)";
            SqlParameter[] spa = new SqlParameter[2];
            spa[0] = AddSqlParameter("@教工编号", userid ?? "", System.Data.DbType.String);
            spa[1] = AddSqlParameter("@角色", roleid ?? "", System.Data.DbType.String);
            // The Result is not passed back, so callers such as Add and EditTeacher cannot tell
            // whether the link was written.
            Result result = ExecuteNonQuery(sql, spa);
        }

        /// <summary>
        /// 判断用户名是否存在
        /// </summary>
        /// <param name="loginName">用户名</param>
        /// <returns>true存在，false相反</returns>
        public bool IsExists(string loginName)
        {
            // Whole rows are fetched only to test presence: the answer is true when the first
            // table has at least one row, and a null DataSet or empty table counts as absent.
            string sql = "select * from [User] where LoginName = @LoginName";
            SqlParameter[] spa = new SqlParameter[1];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@LoginName";
            sp.Value = loginName;
            sp.DbType = DbType.String;
            spa[0] = sp;
            DataSet ds = ExecuteReturnDS(sql, spa);
            bool result = false;
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                result = true;
            return result;
        }

        /// <summary>
        /// 校验密码是否正确
        /// </summary>
        /// <param name="loginName">用户名</param>
        /// <param name="loginPassWord">密码</param>
        /// <returns>登录校验结果，失败时带提示信息</returns>
        public Result VerifyPassword(string loginName, string loginPassWord, out string userType)
        {
            // On success nothing below changes result, so the caller receives the Result
            // constructor defaults.
            Result result = new Result();
            string sql = "select * from [User] where LoginName = @LoginName";
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@LoginName", loginName, System.Data.DbType.String);
            DataSet ds = ExecuteReturnDS(sql, spa);
            // The -1 placeholders stay in place when no row is found, so an unknown login name
            // normally falls into the wrong-password branch and gets the same message as a bad
            // password.
            string dbLoginPassWord = "-1";//数据库密码
            string userSate = "-1";//账号状态
            // userType must be set before any return because it is an out parameter; callers see
            // "-1" when the login name is unknown.
            userType = "-1";
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                dbLoginPassWord = ds.Tables[0].Rows[0]["LoginPassWord"].ToString();
                userSate = ds.Tables[0].Rows[0]["UserSate"].ToString();
                userType = ds.Tables[0].Rows[0]["UserType"].ToString();
            }
            // The comparison is an exact, case-sensitive string match against the stored value, so
            // callers must pass the password in the same form that Add, RePassword or ResetPass
            // stored it.
            if (dbLoginPassWord != loginPassWord)
            {
                result.Success = false;
                result.Message = @"登录失败！您的账号/密码有误\n\n请重新输入或及时与管理员联系！";
            }
            else if (userSate != "2")
            {
                //1为未激活，3为冻结
                result.Success = false;
                // Any state other than "2" fails: "1" gives the not-activated text, every other
                // value, including 3, gives the frozen text, and both end with the
                // ask-an-administrator line.
                result.Message = "登录失败！" + (userSate == "1" ? "您的账号未激活。" : "您的账号冻结中。");
                result.Message += "请联系管理员激活该帐号！";
            }

            return result;
        }

        public void ChangePassWord()
        {
            // The three fixed login names receive the same stored password value that
            // ResetPass(string) and AddBatchStudents write.
            string updateSql = "update [User] set LoginPassWord = '14285bca89f1ad3426e0b3ffcfd88b2a' where (LoginName ='admin' or LoginName='sadmin' or LoginName='radmin' )";
            ExecuteNonQuery(updateSql, new SqlParameter[0]);
        }

        /// <summary>
        /// 通过用户名，修改用户密码
        /// </summary>
        /// <param name="loginName">用户名</param>
        /// <param name="loginPassWord">新密码</param>
        /// <returns>修改是否成功</returns>
        public Result RePassword(string loginName, string newLoginPassWord)
        {
            // Matches by LoginName, so an unknown name updates no rows; whether that counts as
            // failure depends on ExecuteNonQuery.
            string sql = "update [User] set LoginPassWord = @LoginPassWord where LoginName = @LoginName";
            SqlParameter[] spa = new SqlParameter[2];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@LoginName";
            sp.Value = loginName;
            sp.DbType = DbType.String;
            SqlParameter sp2 = new SqlParameter();
            sp2.ParameterName = "@LoginPassWord";
            sp2.Value = newLoginPassWord;
            sp2.DbType = DbType.String;
            spa[0] = sp;
            spa[1] = sp2;
            Result result = ExecuteNonQuery(sql, spa);
            return result;
        }

        public DataSet GetUsers(UserTypeEnum userTypeEnum)
        {
            // The UserSateName column turns state codes into text for display; a code outside 1–3
            // gives null there.
            string sql = "select *,case UserSate when 1 then '未激活' when 2 then '激活' when 3 then '冻结' end as UserSateName from [User] where UserType = @UserType";
            SqlParameter[] spa = new SqlParameter[1];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@UserType";
            // Same type-to-code mapping as Add; an unlisted enum value leaves the parameter
            // without a value.
            switch (userTypeEnum)
            {
                case UserTypeEnum.管理员:
                    sp.Value = 1;
                    break;
                case UserTypeEnum.超级管理员:
                    sp.Value = 2;
                    break;
                case UserTypeEnum.学生:
                    sp.Value = 3;
                    break;
                case UserTypeEnum.教师:
                    sp.Value = 4;
                    break;
                case UserTypeEnum.访问用户:
                    sp.Value = 5;
                    break;
            }
            sp.DbType = DbType.Int16;
            spa[0] = sp;
            DataSet ds = ExecuteReturnDS(sql, spa);
            return ds;
        }

        public DataSet GetUsers(UserTypeEnum userTypeEnum, string SearchWord)
        {
            // Same listing as the one-argument overload, narrowed to rows whose login or user name
            // contains the search word.
            string sql = "select *,case UserSate when 1 then '未激活' when 2 then '激活' when 3 then '冻结' end as UserSateName from [User] where UserType = @UserType and (loginname like @SearchWord or username like @SearchWord)";
            SqlParameter[] spa = new SqlParameter[2];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@UserType";
            switch (userTypeEnum)
            {
                case UserTypeEnum.管理员:
                    sp.Value = 1;
                    break;
                case UserTypeEnum.超级管理员:
                    sp.Value = 2;
                    break;
                case UserTypeEnum.学生:
                    sp.Value = 3;
                    break;
                case UserTypeEnum.教师:
                    sp.Value = 4;
                    break;
                case UserTypeEnum.访问用户:
                    sp.Value = 5;
                    break;
            }
            sp.DbType = DbType.Int16;
            spa[0] = sp;
            SqlParameter sp2 = new SqlParameter();
            sp2.ParameterName = "@SearchWord";
            // Example: "li" becomes "%li%" and matches any name containing li; % or _ typed by the
            // caller act as LIKE wildcards, and a null word gives "%%", which matches every row of
            // that type.
            sp2.Value = "%" + SearchWord + "%";
            sp2.DbType = DbType.String;
            spa[1] = sp2;
            DataSet ds = ExecuteReturnDS(sql, spa);
            return ds;
        }

        /// <summary>
        /// 冻结/激活 用户状态
        /// </summary>
        /// <param name="loginName"></param>
        /// <param name="userSateEnum"></param>
        /// <returns></returns>
        public Result ReState(string loginName, UserSateEnum userSateEnum)
        {
            // Sets the state of one user by LoginName to the code for the given enum value, using
            // the same 1–3 mapping as Add.
            string sql = "update [User] set UserSate = @UserSate where LoginName = @LoginName";
            SqlParameter[] spa = new SqlParameter[2];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@LoginName";
            sp.Value = loginName;
            sp.DbType = DbType.String;
            SqlParameter sp2 = new SqlParameter();
            sp2.ParameterName = "@UserSate";
            switch (userSateEnum)
            {
                case UserSateEnum.未激活:
                    sp2.Value = 1;
                    break;
                case UserSateEnum.激活:
                    sp2.Value = 2;
                    break;
                case UserSateEnum.冻结:
                    sp2.Value = 3;
                    break;
            }
            sp2.DbType = DbType.String;
            spa[0] = sp;
            spa[1] = sp2;
            Result result = ExecuteNonQuery(sql, spa);
            return result;
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="loginName"></param>
        /// <returns></returns>
        public Result DelUser(string loginName)
        {
            // Removes only the [User] row; any DA_RoleConfig rows linked to this user are left in
            // place.
            string sql = "delete from [User] where LoginName = @LoginName";
            SqlParameter[] spa = new SqlParameter[1];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@LoginName";
            sp.Value = loginName;
            sp.DbType = DbType.String;
            spa[0] = sp;
            Result result = ExecuteNonQuery(sql, spa);
            return result;
        }

        public Result DelUsers(string[] loginNames)
        {
            // The text from Comm.ArrayToStr goes straight into the IN clause, so it must already
            // form a valid SQL list of quoted login names.
            string str = Comm.ArrayToStr(loginNames, ",");
            string sql = "delete from [User] where LoginName in(" + str + ")";
            Result result = ExecuteNonQuery(sql);
            return result;
        }

        /// <summary>
        /// 指定,非指定
        /// </summary>
        /// <param name="loginNames"></param>
        /// <returns></returns>
        public Result AppointUsers(string[] loginNames)
        {
            // Flips IsAppoint for each named user and sends all the updates as one
            // semicolon-separated batch in a single call.
            bool flag = false;
            string sql = "";
            foreach (var loginName in loginNames)
            {
                // Empty or null names are skipped and add no statement to the batch.
                if (!string.IsNullOrEmpty(loginName))
                {

                    // Each user is read first so that the value written is the opposite of the one
                    // stored.
                    Users user = GetByLoginName(loginName);
                    flag = user.IsAppoint;
                    // Doubling single quotes keeps the name inside its quoted literal, for example
                    // a'b becomes a''b.
                    string safeLoginName = loginName.Replace("'", "''");

                    // Example: a stored IsAppoint of true writes 0, a stored false writes 1.
                    if (flag)//数据库中值如果是true，现在修改为指定
                    {
                        sql += "update [User] set IsAppoint=0 where LoginName='" + safeLoginName + "';";
                    }
                    else
                    {
                        sql += "update [User] set IsAppoint=1 where LoginName='" + safeLoginName + "';";
                    }
                }
            }
            // When every name was empty, sql is still "" and ExecuteNonQuery receives empty text.
            Result result = ExecuteNonQuery(sql);

            return result;
        }

        public int GetUserCount(UserTypeEnum userTypeEnum)
        {
            // Stays 0 when the enum value is not one of the five listed, so the count then matches
            // rows whose UserType is 0.
            int userType = 0;

            switch (userTypeEnum)
            {
                case UserTypeEnum.管理员:
                    userType = 1;
                    break;
                case UserTypeEnum.超级管理员:
                    userType = 2;
                    break;
                case UserTypeEnum.学生:
                    userType = 3;
                    break;
                case UserTypeEnum.教师:
                    userType = 4;
                    break;
                case UserTypeEnum.访问用户:
                    userType = 5;
                    break;
            }

            string sql = @"select count(1) from [User] where UserType = @UserType";
            SqlParameter[] para = new SqlParameter[1];
            para[0] = AddSqlParameter("@UserType", userType, System.Data.DbType.Int32);
            int count = ExecuteScalarCount(sql, para);
            return count;
        }

        public DataSet GetStudentByTeacher(string teacherID)
        {
            // Joins users to TeamTeacher by TeamID, so a user appears once for each TeamTeacher
            // row of that teacher that shares their team.
            string sql = @"select A.* from [User] A, TeamTeacher B where A.TeamID = B.TeamID and B.TeacherID = @TeacherID";
            SqlParameter[] para = new SqlParameter[1];
            para[0] = AddSqlParameter("@TeacherID", teacherID, System.Data.DbType.Int32);
            DataSet ds = ExecuteReturnDS(sql, para);
            return ds;
        }
        /// <summary>
        /// Returns null when no row has this login name; otherwise fills a Users object from the
        /// first matching row.
        /// </summary>
        public Users GetByLoginName(string loginName)
        {
            string sql = "select * from [User] where LoginName = @LoginName";
            SqlParameter[] para = new SqlParameter[1];
            para[0] = AddSqlParameter("@LoginName", loginName, System.Data.DbType.String);
            DataSet ds = ExecuteReturnDS(sql, para);
            Users user = null;
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                user = new Users();
                // UserID is read with int.Parse, while TeamID below uses TryParse, so a null or
                // non-numeric TeamID becomes 0 instead of throwing.
                user.UserID = int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
                user.LoginName = ds.Tables[0].Rows[0]["LoginName"].ToString();
                user.LoginPassWord = ds.Tables[0].Rows[0]["LoginPassWord"].ToString();
                user.UserName = ds.Tables[0].Rows[0]["UserName"].ToString();
                user.UserNo = ds.Tables[0].Rows[0]["UserNo"].ToString();
                user.Answer = ds.Tables[0].Rows[0]["Answer"].ToString();
                user.Question = ds.Tables[0].Rows[0]["Question"].ToString();
                int temaid = 0;
                int.TryParse(ds.Tables[0].Rows[0]["TeamID"].ToString(), out temaid);
                user.TeamID = temaid;
                user.DepName = ds.Tables[0].Rows[0]["DepName"].ToString();
                user.ErJiYuanxi = ds.Tables[0].Rows[0]["ErJiYuanxi"].ToString();
                bool isAppoint = false;
                // A bit column's text is "True" or "False", which bool.TryParse accepts; a
                // database null gives "" and leaves the flag false.
                bool.TryParse(ds.Tables[0].Rows[0]["IsAppoint"].ToString(), out isAppoint);
                user.IsAppoint = isAppoint;
                int authity = 0;
                int.TryParse(ds.Tables[0].Rows[0]["AuditLevel"].ToString(), out authity);
                // Stored levels outside 0–2 leave AuditLevel at the property's default value.
                switch (authity)
                {
                    case 1:
                        user.AuditLevel = UserLevelEnum.一级审核;
                        break;
                    case 2:
                        user.AuditLevel = UserLevelEnum.二级审核;
                        break;
                    case 0:
                        user.AuditLevel = UserLevelEnum.无审核权限;
                        break;
                }


                // UserType and UserSate are parsed with int.Parse, so a null in either column
                // throws; codes outside the listed cases leave the property at its default.
                switch (int.Parse(ds.Tables[0].Rows[0]["UserType"].ToString()))
                {
                    case 1:
                        user.UserType = UserTypeEnum.管理员;
                        break;
                    case 2:
                        user.UserType = UserTypeEnum.超级管理员;
                        break;
                    case 3:
                        user.UserType = UserTypeEnum.学生;
                        break;
                    case 4:
                        user.UserType = UserTypeEnum.教师;
                        break;
                    case 5:
                        user.UserType = UserTypeEnum.访问用户;
                        break;
                }
                switch (int.Parse(ds.Tables[0].Rows[0]["UserSate"].ToString()))
                {
                    case 1:
                        user.UserSate = UserSateEnum.未激活;
                        break;
                    case 2:
                        user.UserSate = UserSateEnum.激活;
                        break;
                    case 3:
                        user.UserSate = UserSateEnum.冻结;
                        break;
                }
                //扩展属性
                user.self = ds.Tables[0].Rows[0]["AppraiseSelf"].ToString();
                // AppraiseSelf and AppraiseDate are the columns editAppraiseSelf writes.
                user.date = ds.Tables[0].Rows[0]["AppraiseDate"].ToString();
            }
            return user;
        }

        public int GetStudentCountByTeacher(string teacherID)
        {
            // Counts the same join as GetStudentByTeacher, so a user is counted once per matching
            // TeamTeacher row.
            string sql = @"select count(1) from [User] A, TeamTeacher B where A.TeamID = B.TeamID and B.TeacherID = @TeacherID";
            SqlParameter[] para = new SqlParameter[1];
            para[0] = AddSqlParameter("@TeacherID", teacherID, System.Data.DbType.Int32);
            int count = ExecuteScalarCount(sql, para);
            return count;
        }

        public DataSet GetStudentByTeam(string teamID)
        {
            // Two statements give two tables: Tables[0] holds the team's users, Tables[1] a single
            // row with the count in column cont.
            string sql = @"select A.* from [User] A where A.TeamID = @TeamID;select count(1) as cont from [User] where TeamID = @TeamID;";
            SqlParameter[] para = new SqlParameter[1];
            para[0] = AddSqlParameter("@TeamID", teamID, System.Data.DbType.Int32);
            DataSet ds = ExecuteReturnDS(sql, para);
            return ds;
        }

        public Result Edit(Users user)
        {
            Result result = new Result();
            // Updates name, number, team, type and state only; DepName, AuditLevel and
            // DA_RoleConfig rows are not changed here, unlike EditTeacher.
            string sql = @"update [User] set UserName=@UserName, UserNo=@UserNo, TeamID=@TeamID, UserType=@UserType, UserSate=@UserSate 
                 where LoginName=@LoginName";
            SqlParameter[] spa = new SqlParameter[6];
            spa[0] = new SqlParameter("@LoginName", SqlDbType.NVarChar, 50);
            spa[1] = new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
            spa[2] = new SqlParameter("@UserNo", SqlDbType.NVarChar, 50);
            spa[3] = new SqlParameter("@TeamID", SqlDbType.Int, 4);
            spa[4] = new SqlParameter("@UserType", SqlDbType.TinyInt, 4);
            spa[5] = new SqlParameter("@UserSate", SqlDbType.TinyInt, 4);
            spa[0].Value = user.LoginName;
            spa[1].Value = user.UserName;
            // A null UserNo is stored as an empty string, as in Add.
            spa[2].Value = user.UserNo == null ? "" : user.UserNo;
            spa[3].Value = user.TeamID;
            switch (user.UserType)
            {
                case UserTypeEnum.管理员:
                    spa[4].Value = 1;
                    break;
                case UserTypeEnum.超级管理员:
                    spa[4].Value = 2;
                    break;
                case UserTypeEnum.学生:
                    spa[4].Value = 3;
                    break;
                case UserTypeEnum.教师:
                    spa[4].Value = 4;
                    break;
                case UserTypeEnum.访问用户:
                    spa[4].Value = 5;
                    break;
            }
            switch (user.UserSate)
            {
                case UserSateEnum.未激活:
                    spa[5].Value = 1;
                    break;
                case UserSateEnum.激活:
                    spa[5].Value = 2;
                    break;
                case UserSateEnum.冻结:
                    spa[5].Value = 3;
                    break;
            }
            result = ExecuteNonQuery(sql, spa);
            return result;
        }

        #region UserName验证
        /// <summary>
        /// Returns the UserName for a UserID, or an empty string when no row matches.
        /// </summary>
        public string GetUserName(int uid)
        {
            string sql = @"select [UserName] from [User] where [UserID]=@UserID";
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@UserID", uid, DbType.Int32);//用SqlParameter添加参数
            Result rs = ExecuteScalar(sql, spa);
            object result = rs.Tag;
            string str = string.Empty;
            if (result != null)
            {
                str = result.ToString();
            }
            return str;
        }

        /// <summary>
        /// 学生自我鉴定编辑
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool editAppraiseSelf(Users user)
        {
            // Stores the student's self-appraisal text and date on the row with this LoginName;
            // the caller gets only the Success flag.
            string sql = @"update [User] set AppraiseSelf=@self,AppraiseDate=@date where LoginName=@LoginName";
            SqlParameter[] param = new SqlParameter[3];
            param[0] = new SqlParameter("@LoginName", SqlDbType.NVarChar, 50);
            param[1] = new SqlParameter("@self", SqlDbType.Text);
            param[2] = new SqlParameter("@date", SqlDbType.VarChar, 20);
            param[0].Value = user.LoginName;
            param[1].Value = user.self;
            param[2].Value = user.date;
            bool result = ExecuteNonQuery(sql, param).Success;
            return result;
        }
        #endregion

        #region 老师编辑
        public Result EditTeacher(Users user)
        {
            Result result = new Result();
            // Unlike Edit, this also writes AuditLevel, DepName and ErJiYuanxi, then replaces the
            // user's role link.
            string sql = @"update [User] set UserName=@UserName, UserSate=@UserSate,UserType=@UserType,AuditLevel=@AuditLevel,DepName=@DepName,ErJiYuanxi=@ErJiYuanxi
                 where LoginName=@LoginName";
            SqlParameter[] spa = new SqlParameter[7];
            spa[0] = new SqlParameter("@LoginName", SqlDbType.NVarChar, 50);
            spa[1] = new SqlParameter("@UserName", SqlDbType.NVarChar, 50);
            spa[2] = new SqlParameter("@UserSate", SqlDbType.TinyInt, 4);
            spa[3] = new SqlParameter("@UserType", SqlDbType.TinyInt, 4);
            spa[4] = new SqlParameter("@AuditLevel", SqlDbType.TinyInt, 4);
            spa[5] = new SqlParameter("@DepName", SqlDbType.NVarChar, 50);
            spa[6] = new SqlParameter("@ErJiYuanxi", SqlDbType.NVarChar, 50);
            spa[0].Value = user.LoginName;
            spa[1].Value = user.UserName;

            switch (user.UserSate)
            {
                case UserSateEnum.未激活:
                    spa[2].Value = 1;
                    break;
                case UserSateEnum.激活:
                    spa[2].Value = 2;
                    break;
                case UserSateEnum.冻结:
                    spa[2].Value = 3;
                    break;
            }
            //选择权限
            switch (user.UserType)
            {
                case UserTypeEnum.管理员:
                    spa[3].Value = 1;
                    break;
                case UserTypeEnum.超级管理员:
                    spa[3].Value = 2;
                    break;
                case UserTypeEnum.学生:
                    spa[3].Value = 3;
                    break;
                case UserTypeEnum.教师:
                    spa[3].Value = 4;
                    break;
                case UserTypeEnum.访问用户:
                    spa[3].Value = 5;
                    break;
            }
            spa[4].Value = user.AuditLevel;
            spa[5].Value = user.DepName;
            spa[6].Value = user.ErJiYuanxi;
            // This update outcome is what the method returns; the role steps below do not affect
            // it.
            result = ExecuteNonQuery(sql, spa);

            // GetUserList skips rows with UserType 3, so for a user of student type no role
            // rebuild takes place.
            DataSet ds = GetUserList(user.LoginName);

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                //为该用户修改职务
                string userid = ds.Tables[0].Rows[0]["UserID"].ToString();
                //将之前用户配置的删除

                string str = "delete from DA_RoleConfig where 教工编号='" + userid + "'";
                // All existing DA_RoleConfig rows for this user are deleted first, so after
                // AddRole the user holds just the one role found for the new DepName.
                Result r = ExecuteNonQuery(str);

                // The role is looked up from the DepName just saved; a DepName with no
                // DA_Authority row gives an empty role ID.
                AddRole(userid, GetRoleIDByName(user.DepName));
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 批量添加学生
        /// </summary>
        /// <param name="startNo">起始生成值 包括之前的值>=1</param>
        /// <param name="endNo">结束生成值</param>
        /// <param name="teamID">班级ID</param>
        /// <param name="msg">生成结果</param>
        /// <returns></returns>
        public DataSet AddBatchStudents(int startNo, int endNo, int teamID, out string msg)
        {
            // sql gathers the insert statements, exis counts numbers whose login already exists,
            // and loginnames gathers the quoted names for the read-back query.
            string sql = ""; int exis = 0; string errorMsg = ""; string loginnames = "";
            // Example: startNo -2 and endNo 3 add a note that -2 to 0 were not generated and run
            // the loop from 1 to 3.
            if (startNo < 1)
            {
                errorMsg = ",开始数不能小于1，从" + startNo.ToString() + "~0没有生成";
                startNo = 1;
            }
            for (int i = startNo; i <= endNo; i++)
            {
                // Login names are "stu" followed by the number, for example stu7.
                string LoginName = "stu" + i.ToString();
                // One IsExists query runs per number; existing names are counted and left
                // untouched.
                if (IsExists(LoginName))
                    exis++;
                else
                {
                    // Each new student gets the login name as UserName, type 3 (学生), state 2 (激活),
                    // the fixed stored password value and the given team.
                    sql += " insert into [User](LoginName, LoginPassWord, UserName, UserType, UserSate, TeamID) values('" + LoginName + "', '14285bca89f1ad3426e0b3ffcfd88b2a', '" +
                    LoginName + "', 3, 2, " + teamID.ToString() + ");";
                    // Names are joined as 'stu5','stu6' for the IN list of sql2.
                    loginnames += (loginnames == "" ? "" : ",") + "'" + LoginName + "'";
                }
            }

            // The '1' placeholder keeps the IN list from being empty when no new name was
            // collected.
            if (string.IsNullOrEmpty(loginnames)) loginnames = "'1'";
            string sql2 = @"select UserID, LoginName, LoginPassWord, UserName, UserNo, UserType, UserSate, 
                case when UserSate = 1 then '未激活' when UserSate = 2 then '已激活' when UserSate = 3 then '已冻结' end as UserSateName, 
                TeamID, AppraiseSelf, AppraiseDate from [User] 
                where LoginName in(" + loginnames + ") and UserType = 3 and UserSate = 2 and TeamID = " + teamID.ToString();
            Result result = new Result(); DataSet ds = null;
            // Example: numbers 5 to 9 with 2 existing give exis 2, not 5, so the batch runs; if
            // all five exist nothing runs, ds stays null and result keeps its constructor
            // defaults.
            if (exis != endNo - startNo + 1)
            {
                result = ExecuteNonQuery(sql);
                ds = ExecuteReturnDS(sql2);
            }

            if (result.Success)
            {
                // Example: numbers 5 to 9 with 2 existing give "成功生成3个学生，有2个登录号已经存在", plus the
                // start-number note when one was made.
                msg = "成功生成" + (endNo - startNo + 1 - exis).ToString() + "个学生，有" + exis.ToString() + "个登录号已经存在";
                if (errorMsg != "") msg += errorMsg;
            }
            else
                msg = "生成失败";

            return ds;
        }

        public DataSet GetTeam(int studentID)
        {
            //查询班级
            string sql = "select A.UserID, A.UserName, B.TeamID, B.TeamName from [User] A, Team B where A.TeamID = B.TeamID and UserID = @StudentID";

            SqlParameter[] para = new SqlParameter[1];

            para[0] = AddSqlParameter("@StudentID", studentID, System.Data.DbType.Int32);

            DataSet ds = ExecuteReturnDS(sql, para);

            return ds;
        }

        #region 按指定字段查询用户
        /// <summary>
        /// 通过指定字段，按照指定内容查找其它内容
        /// </summary>
        /// <param name="Ziduan">查询字段</param>
        /// <param name="title">查询依据</param>
        /// <returns>按照指定条件查询的学生数据</returns>
        public DataSet getdatasetByZiduan(string Ziduan, string title)
        {
            // Ziduan is placed into the SQL text as a column name while title is bound as
            // NVarChar(50); Add calls it with "LoginName".
            string sql = "select * from [User] where " + Ziduan + "= @title";
            SqlParameter[] parameters = { 
                                            new SqlParameter("@title",SqlDbType.NVarChar,50)
                                      };
            parameters[0].Value = title;


            DataSet ds = ExecuteReturnDS(sql, parameters);
            return ds;

        }
        #endregion

        #region 根据二级院系和角色返回用户角色表的记录数

        /// <summary>
        /// 根据二级院系和角色返回用户角色表的记录数
        /// </summary>
        /// <returns>记录数</returns>
        public int getUsersRoleListByUserIDandRoleID(string erjiyuanxi, string roleID)
        {
            // Counts DA_RoleConfig rows whose 教工编号 is the UserID of a user in this ErJiYuanxi and
            // whose 角色 equals roleID.
            string sql = "select COUNT(1) from  dbo.DA_RoleConfig where 教工编号 in(select UserID from [user] where ErJiYuanxi=@erjiyuanxi) and 角色=@roleID";
            SqlParameter[] parameters = { 
                                            new SqlParameter("@erjiyuanxi",SqlDbType.NVarChar,100),new SqlParameter("@roleID",SqlDbType.NVarChar,100) 
                                      };
            parameters[0].Value = erjiyuanxi;
            parameters[1].Value = roleID;

            int count = ExecuteScalarCount(sql, parameters);
            return count;

        }
        #endregion
        #region 根据二级院系和角色直接返回用户列表 返回Dataset类型
        /// <summary>
        ///  根据二级院系和角色直接返回用户列表 返回Dataset类型
        /// </summary>
        /// <param name="erjiyuanxi"></param>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public DataSet getUserListByErjiyuanxiandRoleID(string erjiyuanxi, string roleID, string typeValue)
        {
            // typeValue is placed between UserID and in: for example an empty string keeps users
            // holding the role, "not" keeps those in the department who lack it.
            string sql = "select UserID,UserName,ErJiYuanxi from [user] where ErJiYuanxi=@erjiyuanxi and UserID " + typeValue + " in(select 教工编号  from DA_RoleConfig where 角色=@roleID)";
            SqlParameter[] parameters = { 
                                            new SqlParameter("@erjiyuanxi",SqlDbType.NVarChar,100),new SqlParameter("@roleID",SqlDbType.NVarChar,100) 
                                      };
            parameters[0].Value = erjiyuanxi;
            parameters[1].Value = roleID;

            DataSet ds = ExecuteReturnDS(sql, parameters);
            return ds;

        }
        #endregion
        #region 根据角色直接返回用户列表 返回Dataset类型
        /// <summary>
        ///  根据角色直接返回用户列表 返回Dataset类型
        /// </summary>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public DataSet getUserListByRoleID(string roleID)
        {
            // Returns the UserIDs of every user with at least one DA_RoleConfig row for this role.
            string sql = "select UserID from [user] where UserID in(select 教工编号  from DA_RoleConfig where 角色=@roleID)";
            SqlParameter[] parameters = { 
                                           new SqlParameter("@roleID",SqlDbType.NVarChar,100) 
                                      };
            parameters[0].Value = roleID;

            DataSet ds = ExecuteReturnDS(sql, parameters);
            return ds;

        }
        #endregion

        #region 批量删除

        public Result DelUsers(string UserIDs)
        {
            List<string> ids = new List<string>();
            // Empty entries between commas are dropped by RemoveEmptyEntries.
            foreach (string id in UserIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Example: "'3', 5,'8'" gives 3, 5 and 8 after trimming spaces and quotes; an
                // entry that is not a whole number makes int.Parse throw before anything is
                // deleted.
                ids.Add(int.Parse(id.Trim().Trim('\'')).ToString());
            }
            // The parsed numbers are joined back with commas, so the clause becomes in (3,5,8).
            string sql = "delete from [User] where UserID in (" + string.Join(",", ids.ToArray()) + ")";
            Result result = ExecuteNonQuery(sql);

            return result;
        }
        #endregion

        #region 根据ID删除个人信息

        public Result DelUser(int UserID)
        {
            // Deletes by UserID; as with the LoginName overload, DA_RoleConfig rows are left in
            // place.
            string sql = "delete from [User] where UserID = @UserID";
            SqlParameter[] spa = new SqlParameter[1];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@UserID";
            sp.Value = UserID;
            sp.DbType = DbType.String;
            spa[0] = sp;
            Result result = ExecuteNonQuery(sql, spa);
            return result;
        }
        #endregion
        #region 根据ID修改用户状态
        public Result UpdataStata(int uid)
        {
            // The subquery reads the row's current state and picks the next one: 1 becomes 2, 2
            // becomes 3 and 3 becomes 2, so the toggle alternates active and frozen after first
            // activation.
            string sql = "update [User] set UserSate=(select Sate=case when UserSate=1 then 2 when UserSate=2 then 3 when UserSate=3 then 2 end from [User] where UserID=@UserID) where UserID=@UserID";
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@UserID", uid, System.Data.DbType.Int32);
            Result rs = new Result();
            rs = ExecuteNonQuery(sql, spa);
            return rs;
        }
        #endregion


        #region 通过课程ID取得没有组的用户列表
        /// <summary>
        ///
        /// 通过课程ID取得没有组的用户列表
        ///
        /// </summary>
        /// <param name="iCourseID">课程ID</param>
        /// <returns>学生列表</returns>
        public DataSet GetUserNotGrourp(int iCourseID)
        {
            StringBuilder sb = new StringBuilder();
            // Selects active students (type 3, state 2) in the course's team who have no
            // CourseGroup row for that course.
            sb.Append("SELECT U.* FROM [USER] U,COURSE C WHERE U.USERID NOT IN ");
            sb.Append(" (SELECT USERID FROM CourseGroup G WHERE G.COURSEID=C.COURSEID) ");
            sb.Append(" AND U.TEAMID=C.TEAMID AND U.USERTYPE=3 AND USERSATE=2 AND C.COURSEID=@COURSEID");
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@COURSEID", iCourseID, System.Data.DbType.Int32);
            DataSet ds = ExecuteReturnDS(sb.ToString(), spa);
            return ds;
        }
        #endregion

        #region 根据用户ID返回用户的基本信息

        /// <summary>
        ///
        /// 根据用户ID返回用户的基本信息
        ///
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>用户基本信息集</returns>
        public DataSet GetUserInfoByUserID(int UserID)
        {
            // TeamName comes from a subquery and is null when the user's TeamID has no Team row.
            string sql = @"select A.UserName,A.UserNo,(select B.TeamName from Team B where B.TeamID=A.TeamID) as TeamName, A.TeamID,A.ErJiYuanxi,A.UserType  from [User] A where A.UserID=@UserID";
            SqlParameter[] para = new SqlParameter[1];
            para[0] = AddSqlParameter("@UserID", UserID, System.Data.DbType.Int32);
            return ExecuteReturnDS(sql, para);
        }
        #endregion
        /// <summary>
        /// 搜索用户
        /// </summary>
        public DataSet SearchUser(string searchtext)
        {
            // Single quotes and double dashes are removed before the text is placed in the query;
            // for example o'--x becomes ox.
            searchtext = searchtext.Replace("'", "").Replace("--", "");
            // Matches exactly, not by pattern, on either login name or user name.
            return ExecuteReturnDS("select * from  dbo.[User] where loginname = '" + searchtext + "' or username = '" + searchtext + "'");
        }
        /// <summary>
        /// 获取审核权限人员列表
        /// </summary>
        public DataSet SearchUser2(int uid)
        {
            // Starts from user uid, follows its DepName to DA_Authority roles, then DA_RoleConfig
            // links to the users D holding those roles; rows with no such user are dropped by the
            // not null test.
            string sql = "select distinct(D.LoginName),D.UserID,D.UserName,D.LoginName from [User] A left join  DA_Authority B on A.DepName=B.工作机构 left join DA_RoleConfig C on B.角色=C.角色 left join [User] D on D.UserID=C.教工编号  where A.UserID='" + uid + "' and D.LoginName is not null";
            return ExecuteReturnDS(sql);
        }
        /// <summary>
        /// 获取审核权限人员列表
        /// </summary>
        public DataSet SearchUser4(string erjiyuanx)
        {
            // Users of this ErJiYuanxi who have any DA_RoleConfig row, excluding UserType 4 (教师);
            // a null department is searched as an empty string.
            string sql = "select UserID,UserName,LoginName from [user] where UserID in (select 教工编号 from DA_RoleConfig) and erjiyuanxi=@erjiyuanxi and UserType<>4";
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@erjiyuanxi", erjiyuanx ?? "", System.Data.DbType.String);
            return ExecuteReturnDS(sql, spa);
        }

        public DataSet SearchUser3(string erjiyuanx)
        {
            // Same department filter as SearchUser4 without the role condition.
            string sql = "select UserID,UserName,LoginName from [User] where erjiyuanxi=@erjiyuanxi and UserType<>4";
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@erjiyuanxi", erjiyuanx ?? "", System.Data.DbType.String);
            return ExecuteReturnDS(sql, spa);
        }
        /// <summary>
        /// 获取用户角色列表
        /// </summary>
        public DataSet getUserRole(string depName)
        {
            // Returns every DA_Authority row whose 工作机构 equals depName.
            string sql = "select * from DA_Authority  where 工作机构=@工作机构";
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@工作机构", depName ?? "", System.Data.DbType.String);
            return ExecuteReturnDS(sql, spa);
        }

        #region 获取个人数据列表
        /// <summary>
        /// 获取个人数据列表
        /// </summary>
        public List<UserTable> SearchUserData(int userid)
        {
            // Reads the first row of 当前学校 for the school code and year; the method needs that
            // table to have at least one row.
            DataTable dtp = this.ExecuteReturnDS("select top 1 * from 当前学校 ").Tables[0];
            string schoolId = dtp.Rows[0]["CurrentSchoolID"].ToString();
            string year = dtp.Rows[0]["CurrentYear"].ToString();
            List<UserTable> newUserDataList = new List<UserTable>();
            // Each of the user's roles gives one DA_Authority row with the role's title 职务 and its
            // form list 内容.
            DataTable roleList = this.ExecuteReturnDS("select 职务,内容 from  dbo.DA_Authority where 角色 in (select 角色 from  dbo.DA_RoleConfig where 教工编号='" + userid + "')").Tables[0];
            for (int i = 0; i < roleList.Rows.Count; i++)
            {
                // Roles whose 内容 is empty are skipped; otherwise 内容 is placed inside an IN clause,
                // so it must be a list of DA_FormInfo ids valid there.
                if (roleList.Rows[i]["内容"] != null && roleList.Rows[i]["内容"].ToString() != "")
                {
                    // Only forms whose ExceRead is '1' are included.
                    DataTable tableList = this.ExecuteReturnDS("select * from dbo.DA_FormInfo where id in(" + roleList.Rows[i]["内容"].ToString() + ") and ExceRead='1'").Tables[0];
                    for (int j = 0; j < tableList.Rows.Count; j++)
                    {
                        // One UserTable is made per role and form pair, so a form listed under two
                        // roles appears twice.
                        UserTable userData = new UserTable();
                        userData.RoleName = roleList.Rows[i]["职务"].ToString();
                        // Example: a form numbered A1 with display name X gives the table name "A1
                        // X".
                        userData.TableName = tableList.Rows[j]["编号"].ToString() + " " + tableList.Rows[j]["软件显示表单名称"].ToString();
                        // 表单名称 is the physical table name; rows are limited to those entered by
                        // this user for the current school and year, and the join adds the
                        // enterer's userName.
                        string sql = "select " + tableList.Rows[j]["表单名称"].ToString() + ".*,[user].userName from " + tableList.Rows[j]["表单名称"].ToString() + " left join [user] on 录入人=userid where 录入人='" + userid + "' and 学校代码='" + schoolId + "' AND 学年=" + year + "";
                        DataTable tableData = this.ExecuteReturnDS(sql).Tables[0];
                        // The display name picks a post-processing step that rewrites columns in
                        // place; a lookup that finds no row leaves the stored value as it was.
                        switch (tableList.Rows[j]["软件显示表单名称"].ToString())
                        {

                            // 所属系部 holds a department ID that is replaced by its 二级院系 name.
                            case "开设专业":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    string deptId = tableData.Rows[index]["所属系部"].ToString();
                                    DA_TwoDepartemtDA dao = new DA_TwoDepartemtDA();
                                    DataSet dt = dao.getDatsetByID(deptId);
                                    if (dt.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["所属系部"] = dt.Tables[0].Rows[0]["二级院系"].ToString();
                                    }
                                }
                                break;
                            // 任职部门 IDs are replaced by the matching 部门名称.
                            case "校内兼课人员基本情况":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    string depart = tableData.Rows[index]["任职部门"].ToString();
                                    DataSet dt = new DA_TwoDepartemtDA().getBumenDatsetByID(depart);
                                    if (dt.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["任职部门"] = dt.Tables[0].Rows[0]["部门名称"].ToString();
                                    }
                                }
                                break;
                            // These three forms share one step that replaces 所属部门 IDs with
                            // department names.
                            case "专职教学管理人员基本情况":
                            case "专职学生管理人员基本情况":
                            case "专职招生就业指导人员基本情况":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    string dpart = tableData.Rows[index]["所属部门"].ToString();
                                    DataSet dt = new DA_TwoDepartemtDA().getBumenDatsetByID(dpart);
                                    if (dt.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["所属部门"] = dt.Tables[0].Rows[0]["部门名称"].ToString();
                                    }
                                }
                                break;
                            // Two columns are translated per row: the publishing department and
                            // the responsible department.
                            case "教学与学生管理文件":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    string dpart = tableData.Rows[index]["发布部门"].ToString();
                                    DataSet dt = new DA_TwoDepartemtDA().getBumenDatsetByID(dpart);
                                    if (dt.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["发布部门"] = dt.Tables[0].Rows[0]["部门名称"].ToString();
                                    }
                                    string dpart2 = tableData.Rows[index]["负责部门"].ToString();
                                    DataSet dt2 = new DA_TwoDepartemtDA().getBumenDatsetByID(dpart2);
                                    if (dt2.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["负责部门"] = dt2.Tables[0].Rows[0]["部门名称"].ToString();
                                    }
                                }
                                break;

                            case "校内实践基地":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    // Example: "a,b" becomes "a、b" for display.
                                    tableData.Rows[index]["面向专业之主要专业"] = tableData.Rows[index]["面向专业之主要专业"].ToString().Replace(",", "、");
                                }
                                break;
                            case "校外实践基地":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    // Same comma-to-、 change as the on-campus base, applied to
                                    // 主要专业.
                                    tableData.Rows[index]["主要专业"] = tableData.Rows[index]["主要专业"].ToString().Replace(",", "、");
                                }
                                break;
                            // Both forms translate the supervising department column the same way.
                            case "志愿者":
                            case "红十字会":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    string depart = tableData.Rows[index]["学校分管部门"].ToString();
                                    DataSet dt = new DA_TwoDepartemtDA().getBumenDatsetByID(depart);
                                    if (dt.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["学校分管部门"] = dt.Tables[0].Rows[0]["部门名称"].ToString();
                                    }
                                }
                                break;
                            case "当年专业变动情况":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    // The four view counts do not depend on the row, so each row
                                    // receives the same numbers, taken from the first row of each
                                    // view.
                                    DataSet zydl = new DA_TwoDepartemtDA().getViewList("View_专业设置数不含方向");
                                    DataSet zyzs = new DA_TwoDepartemtDA().getViewList("View_招生专业数不含方向");
                                    DataSet zyxz= new DA_TwoDepartemtDA().getViewList("View_新增专业不含方向");
                                    DataSet zyzz = new DA_TwoDepartemtDA().getViewList("View_停招专业不含方向");
                                    if (zydl != null && zydl.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["专业设置数（不含方向）"] = zydl.Tables[0].Rows[0]["数量"].ToString();
                                    }
                                    if (zyzs != null && zyzs.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["招生专业数（不含方向）"] = zyzs.Tables[0].Rows[0]["数量"].ToString();
                                    }
                                    if (zyxz != null && zyxz.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["新增专业数（不含方向）"] =zyxz.Tables[0].Rows[0]["数量"].ToString();
                                    }
                                    if (zyzz != null && zyzz.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["停招专业数（不含方向）"] = zyzz.Tables[0].Rows[0]["数量"].ToString();
                                    }
                                }
                                break;
                            case "学生社团":
                                // Translates both the approving unit and the guiding department
                                // columns to department names.
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    string depart = tableData.Rows[index]["登记情况-批准单位（部门）"].ToString();
                                    DataSet dt = new DA_TwoDepartemtDA().getBumenDatsetByID(depart);
                                    if (dt.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["登记情况-批准单位（部门）"] = dt.Tables[0].Rows[0]["部门名称"].ToString();
                                    }
                                    string dpart = tableData.Rows[index]["学校指导部门"].ToString();
                                    DataSet dt2 = new DA_TwoDepartemtDA().getBumenDatsetByID(dpart);
                                    if (dt2.Tables[0].Rows.Count > 0)
                                    {
                                        tableData.Rows[index]["学校指导部门"] = dt2.Tables[0].Rows[0]["部门名称"].ToString();
                                    }

                                }
                                break;
                            case "学生获奖情况":
                                for (int index = 0; index < tableData.Rows.Count; index++)
                                {
                                    // Example: 项目名称 X with 赛项名称 Y becomes "X（Y)"; the 赛项名称 column
                                    // is then removed because its text now sits in 项目名称.
                                    tableData.Rows[index]["项目名称"] = tableData.Rows[index]["项目名称"].ToString() + "（" + tableData.Rows[index]["赛项名称"].ToString() + ")";
                                }
                                tableData.Columns.Remove("赛项名称");
                                break;
                        }
                        // DataColumnCollection.Remove throws when the column is missing, so every
                        // listed form table must have 录入人 and 二级院系 columns.
                        tableData.Columns.Remove("录入人");  //留出位置，用于跳转到表单，所唤出的表单标志位
                        // Renaming the joined userName to 录入人 makes the report show the enterer's
                        // name in place of the removed ID column.
                        tableData.Columns["userName"].ColumnName = "录入人";
                        tableData.Columns.Remove("二级院系");
                        userData.Data = tableData;
                        newUserDataList.Add(userData);
                    }
                }
            }



            return newUserDataList;

        }
        #endregion


        /// <summary>
        /// 重置用户密码
        /// </summary>
        public Result ResetPass(string Loginid)
        {
            // Writes the same fixed stored password value that batch-created students and
            // ChangePassWord use.
            string sql = "update [User] set LoginPassWord='14285bca89f1ad3426e0b3ffcfd88b2a' where LoginName = @LoginName";
            SqlParameter[] spa = new SqlParameter[1];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@LoginName";
            sp.Value = Loginid;
            sp.DbType = DbType.String;
            spa[0] = sp;
            Result result = ExecuteNonQuery(sql, spa);
            return result;

        }
        /// <summary>
        /// 设置用户密码保护问题
        /// </summary>
        public Result SetQuestion(string Loginid, string question, string answer)
        {
            // Quotes are doubled in all three values so they stay inside their literals in the
            // statement built below.
            question = question.Replace("'", "''");
            Loginid = Loginid.Replace("'", "''");
            answer = answer.Replace("'", "''");
            string sql = "update [User] set Question='" + question + "',answer='" + answer + "' where LoginName ='" + Loginid + "'";
            Result result = ExecuteNonQuery(sql);
            return result;

        }
        /// <summary>
        /// 通用查询某个字段的值
        /// </summary>
        public string GetFieldValue(string Loginid, string field)
        {
            // field is placed into the select list as given; the first column of the first row is
            // returned as text, or "" when no row matches.
            string returnstr = "";
            Loginid = Loginid.Replace("'", "''");
            string sql = "select " + field + " from [User] where LoginName ='" + Loginid + "'";
            DataSet ds = ExecuteReturnDS(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                returnstr = ds.Tables[0].Rows[0][0].ToString();
            }
            return returnstr;
        }
        /// <summary>
        /// 重置用户密码
        /// </summary>
        public Result ResetPass(string Loginid, string password)
        {
            string sql = "update [User] set LoginPassWord=@LoginPassWord where LoginName = @LoginName";
            SqlParameter[] spa = new SqlParameter[2];
            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@LoginName";
            sp.Value = Loginid;
            sp.DbType = DbType.String;
            spa[0] = sp;
            SqlParameter sp2 = new SqlParameter();
            sp2.ParameterName = "@LoginPassWord";
            // A null password is stored as an empty string.
            sp2.Value = password ?? "";
            sp2.DbType = DbType.String;
            spa[1] = sp2;
            Result result = ExecuteNonQuery(sql, spa);
            return result;

        }

        public DataSet GetUsers(string SearchWord)
        {
            // Lists non-student users (UserType other than 3) whose login or user name contains
            // the search word.
            string sql = "select *,case UserSate when 1 then '未激活' when 2 then '激活' when 3 then '冻结' end as UserSateName from [User] where UserType <>3  and (loginname like @SearchWord or username like @SearchWord)";
            SqlParameter[] spa = new SqlParameter[1];

            SqlParameter sp2 = new SqlParameter();
            sp2.ParameterName = "@SearchWord";
            sp2.Value = "%" + SearchWord + "%";
            sp2.DbType = DbType.String;
            spa[0] = sp2;
            DataSet ds = ExecuteReturnDS(sql, spa);
            return ds;
        }

        public DataSet GetUserList(string LoginName)
        {
            // Exact login-name match that skips student-type rows; EditTeacher uses it to find the
            // UserID.
            string sql = "select *,case UserSate when 1 then '未激活' when 2 then '激活' when 3 then '冻结' end as UserSateName from [User] where UserType <>3  and loginname = @SearchWord";
            SqlParameter[] spa = new SqlParameter[1];

            SqlParameter sp2 = new SqlParameter();
            sp2.ParameterName = "@SearchWord";
            sp2.Value = LoginName;
            sp2.DbType = DbType.String;
            spa[0] = sp2;
            DataSet ds = ExecuteReturnDS(sql, spa);
            return ds;
        }

        public DataSet GetUsers(string sql, string SearchWord, string userType)
        {
            string str = "";

            // The UserType filter is added only when userType is non-empty, while the @UserType
            // parameter is always sent.
            if (!string.IsNullOrEmpty(userType))
            {
                str = " and UserType=@UserType";
            }

            // Students are included only when their AuditLevel is 0; the sql argument is appended
            // after the search condition, for example an extra and-clause or an order by.
            string sqlstr = "select *,case UserSate when 1 then '未激活' when 2 then '激活' when 3 then '冻结' end as UserSateName from [User] where (UserType <>3 or AuditLevel=0) " + str + " and (loginname like @SearchWord or username like @SearchWord) " + sql ?? "";
            SqlParameter[] spa = new SqlParameter[2];

            SqlParameter sp2 = new SqlParameter();
            sp2.ParameterName = "@SearchWord";
            sp2.Value = "%" + SearchWord + "%";
            sp2.DbType = DbType.String;
            spa[0] = sp2;
            // Example: userType "4" adds and UserType=@UserType with the value "4", limiting the
            // list to that type.
            spa[1] = AddSqlParameter("@UserType", userType ?? "", DbType.String);
            DataSet ds = ExecuteReturnDS(sqlstr, spa);
            return ds;
        }
        /// <summary>
        /// 更新授权用户操作引用的数据库
        /// </summary>
        /// <param name="databaseName">数据库名称</param>
        /// <param name="userid">用户id</param>
        /// <returns></returns>
        public Result UpdateDataBase(string databaseName, int userid)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("update [User] set DataBaseName = @DataBaseName ");
            // The integer userid is formatted into the statement text, while databaseName is bound
            // as a parameter; a null name is stored as an empty string.
            builder.AppendFormat("where UserID = {0}", userid);
            SqlParameter[] spa = new SqlParameter[1];
            spa[0] = AddSqlParameter("@DataBaseName", databaseName ?? "", System.Data.DbType.String);
            return this.ExecuteNonQuery(builder.ToString(), spa);
        }
    }
}
