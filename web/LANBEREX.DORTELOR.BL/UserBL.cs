/*
 * Gives pages one entry point for user accounts: creating and editing users, checking logins,
 * changing state, deleting, counting and listing students and teachers, and handling password
 * questions. Add, Edit and EditTeacher run CheckData first and reach UserDA only when it passes.
 * Apart from the range check in AddBatchStudents, the other methods forward their arguments to
 * UserDA unchanged and return its result. One UserDA instance, created with the UserBL, serves all
 * its calls, while DA_Authority is used only to delete authority records.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using LANBEREX.DORTELOR.Entity;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.BL
{
    public class UserBL
    {
        /// <summary>
        /// Created once per UserBL and reused by every user method below, so all calls on one
        /// UserBL share the same UserDA object.
        /// </summary>
        UserDA userDA = new UserDA();
        /// <summary>
        /// Used only by Del_AllAuthority; the other methods go through userDA.
        /// </summary>
        LANBEREX.DORTELOR.DA.DA_Authority da = new LANBEREX.DORTELOR.DA.DA_Authority();
        /// <summary>
        /// 检查数据是否合法

        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private Result CheckData(Users user)
        {
            Result r = new Result();
            if (user.LoginName == null || (user.LoginName != null && user.LoginName.Length == 0))
            {
                r.Success = false;
                r.Message += "\\r\\n用户名不能为空";
            }
            else if (Encoding.GetEncoding("GB2312").GetBytes(user.LoginName).Length > 50)
            {
                r.Success = false;
                r.Message += "\\r\\n用户名长度不能超过50个字符（汉字按两个字符计算）";
            }
            if (user.UserName == null || (user.UserName != null && user.UserName.Length == 0))
            {
                r.Success = false;
                r.Message += "\\r\\n真实姓名不能为空";
            }
            else if (Encoding.GetEncoding("GB2312").GetBytes(user.UserName).Length > 50)
            {
                r.Success = false;
                r.Message += "\\r\\n真实姓名长度不能超过50个字符（汉字按两个字符计算）";
            }
            return r;
        }

        /// <summary>
        /// 增加一条用户记录

        /// </summary>
        /// <param name="user"></param>

        /// <returns></returns>
        public Result Add(Users user)
        {
            // Validation must come first: if CheckData fails, the database is not touched and the
            // validation Result, with its messages, is what the caller receives.
            Result r = CheckData(user);
            if (r.Success)
                r = userDA.Add(user);
            return r;
        }

        public void ChangePassWord()
        {
            userDA.ChangePassWord();
        }
        /// <summary>
        /// 校验学生或老师的登录名与密码

        /// </summary>
        /// <returns></returns>
        public Result VerifyPassword(string loginName, string loginPassWord, out string userType)
        {
            // userType is set by UserDA through the out parameter and handed back alongside the
            // Result.
            return userDA.VerifyPassword(loginName, loginPassWord, out userType);
        }

        /// <summary>
        /// 重设密码

        /// </summary>
        public Result RePassword(string loginName, string newLoginPassWord)
        {
            return userDA.RePassword(loginName, newLoginPassWord);
        }
        /// <summary>
        /// 获得所有学生记录集

        /// </summary>
        /// <returns></returns>
        public DataSet GetAllStudents()
        {
            return userDA.GetUsers(UserTypeEnum.Student);
        }

        /// <summary>
        /// 激活用户

        /// </summary>
        public Result ActiveUser(string loginName)
        {
            // ActiveUser and BlockUser share UserDA.ReState and differ only in the state value: 正常
            // here, 冻结 in BlockUser.
            return userDA.ReState(loginName, UserSateEnum.正常);
        }
        /// <summary>
        /// 冻结用户

        /// </summary>
        public Result BlockUser(string loginName)
        {
            return userDA.ReState(loginName, UserSateEnum.冻结);
        }

        /// <summary>
        /// 删除用户

        /// </summary>
        public Result DelUser(string loginName)
        {
            return userDA.DelUser(loginName);
        }
        /// <summary>
        /// 批量删除用户

        /// </summary>
        public Result DelUsers(string[] loginNames)
        {
            // This array overload works by login name; the DelUsers(string) overload below works
            // by user IDs packed into one string.
            return userDA.DelUsers(loginNames);
        }

        public Result AppointUsers(string[] loginNames)
        {
            return userDA.AppointUsers(loginNames);
        }

        /// <summary>
        /// 取得学生的数量

        /// </summary>
        /// <returns></returns>
        public int GetStudentCount()
        {
            // Student and teacher counts use the same UserDA.GetUserCount call with a different
            // UserTypeEnum value, as GetAllStudents and GetAllTeacher do with GetUsers.
            return userDA.GetUserCount(UserTypeEnum.Student);
        }
        /// <summary>
        /// 取得教师的数量

        /// </summary>
        /// <returns></returns>
        public int GetTeacherCount()
        {
            return userDA.GetUserCount(UserTypeEnum.Teacher);
        }

        /// <summary>
        /// 根据老师的编号取得这个老师的学生们

        /// </summary>
        /// <param name="teacherID"></param>

        /// <returns></returns>
        public DataSet GetStudentByTeacher(string teacherID)
        {
            return userDA.GetStudentByTeacher(teacherID);
        }
        public Users GetByLoginName(string loginName)
        {
            return userDA.GetByLoginName(loginName);
        }

        public int GetStudentCountByTeacher(string teacherID)
        {
            return userDA.GetStudentCountByTeacher(teacherID);
        }

        /// <summary>
        /// 根据userid得到用户名

        /// </summary>
        /// <param name="uid"></param>

        /// <returns></returns>
        public string GetUserName(int uid)
        {
            return userDA.GetUserName(uid);
        }

        /// <summary>
        /// 通过组获得学生信息

        /// </summary>
        /// <param name="teamID"></param>
        /// <returns></returns>
        public DataSet GetStudentByTeam(string teamID)
        {
            return userDA.GetStudentByTeam(teamID);
        }
      
        /// <summary>
        /// 获得所有教师记录集

        /// </summary>
        /// <returns></returns>
        public DataSet GetAllTeacher()
        {
            return userDA.GetUsers(UserTypeEnum.Teacher);
        }

        /// <summary>
        /// Unlike the parameterless overload, this one passes no UserTypeEnum, so any restriction
        /// to teachers has to come from UserDA.GetUsers(string).
        /// </summary>
        public DataSet GetAllTeacher(string SearchWord)
        {
            return userDA.GetUsers(SearchWord);
        }

        /// <summary>
        /// All three values, including userType as a string, are forwarded unchanged; this layer
        /// adds no teacher filter of its own.
        /// </summary>
        public DataSet GetAllTeacher(string sql, string SearchWord, string userType)
        {
            return userDA.GetUsers(sql, SearchWord, userType);
        }
        /// <summary>
        /// 修改一条用户记录

        /// </summary>
        /// <param name="user"></param>

        /// <returns></returns>
        public Result Edit(Users user)
        {
            // Same check-then-write order as Add: an invalid user never reaches UserDA.Edit.
            Result r = CheckData(user);
            if (r.Success)
                r = userDA.Edit(user);
            return r;
        }

        /// <summary>
        /// 修改教师资料

        /// </summary>
        /// <param name="user"></param>

        /// <returns></returns>
        public Result EditTeacher(Users user)
        {
            // Applies the same CheckData rules as Add and Edit before UserDA.EditTeacher runs.
            Result r = CheckData(user);
            if (r.Success)
                r = userDA.EditTeacher(user);
            return r;
        }
        public Boolean EditSelf(Users user)
        {
            // No CheckData here, so LoginName and UserName are not validated on this path; the
            // bool comes straight from UserDA.editAppraiseSelf.
            return userDA.editAppraiseSelf(user);
        }

        /// <summary>
        /// 批量增加学生信息

        /// </summary>
        /// <param name="startNo"></param>
        /// <param name="endNo"></param>
        /// <param name="teamID"></param>
        /// <param name="msg"></param>

        /// <returns></returns>
        public DataSet AddBatchStudents(int startNo, int endNo, int teamID, out string msg)
        {
            DataSet flag = null;

            // Equal numbers are allowed and go to UserDA; only a start above the end is rejected.
            // For example, 5 to 3 returns null with the message set, while 3 to 3 goes through.
            // msg is assigned on both paths because it is an out parameter.
            if (startNo > endNo)
            {
                msg = "起止号不能大于结束号";
                return flag;
            }
            flag = userDA.AddBatchStudents(startNo, endNo, teamID, out msg);
            return flag;
        }
        /// <summary>
        /// 为当前学生取得组信息

        /// </summary>
        /// <param name="studentID"></param>

        /// <returns></returns>
        public DataSet GetTeam(int studentID)
        {
            return userDA.GetTeam(studentID);
        }

        public DataSet GetUserRole(string depName) //获取角色权限
        {
            return userDA.getUserRole(depName);
        }
        public LANBEREX.DORTELOR.Entity.Result DelUsers(string UserIDs) //根据用户ID多个删除用户
        {
            // The IDs arrive as a single string and go to UserDA unchanged, so their format is set
            // by UserDA.DelUsers.
            LANBEREX.DORTELOR.Entity.Result r = new LANBEREX.DORTELOR.Entity.Result();
            r = userDA.DelUsers(UserIDs);
            return r;
        }
        public LANBEREX.DORTELOR.Entity.Result DelUser(int UserID) //根据用户ID删除用户
        {
            LANBEREX.DORTELOR.Entity.Result r = new LANBEREX.DORTELOR.Entity.Result();
            r = userDA.DelUser(UserID);
            return r;
        }
        public LANBEREX.DORTELOR.Entity.Result UpdataStata(int uid) //根据用户ID锁用户
        {
            return userDA.UpdataStata(uid);
        }
        public DataSet GetUserNotGrourp(int iCourseID)
        {
            return userDA.GetUserNotGrourp(iCourseID);
        }
        public DataSet GetUserInfoByUserID(int UserID)//根据用户ID获取用户信息
        {
            return userDA.GetUserInfoByUserID(UserID);
        }

        #region 判断用户名是否存在
        /// <summary>
        /// 判断用户名是否存在
        /// </summary>
        /// <param name="loginName"></param>
        /// <returns></returns>
        public bool IsExists(string loginName)
        {
            // Returns UserDA's answer for the login name directly. Add does not call this, so a
            // caller wanting a duplicate-name check before Add must call IsExists itself.
            return userDA.IsExists(loginName);
        }
        #endregion

        /// <summary>
        /// 模糊查询用户信息

        /// </summary>
        public DataSet SearchUser(string searchtext)
        {
            return userDA.SearchUser(searchtext);
        }
        /// <summary>
        /// 获得指定用户的全部相关信息,逻辑表数据
        /// </summary>
        /// <param name="userid"></param>
        public List<UserTable> SearchUserData(int userid)
        {
            return userDA.SearchUserData(userid);
        }

        #region 重置密码
        /// <summary>
        /// 重置密码

        /// </summary>
        /// <param name="Loginid"></param>
        /// <returns></returns>
        public LANBEREX.DORTELOR.Entity.Result ResetPass(string Loginid)
        {
            // This one-argument overload leaves the new password to UserDA; the two-argument
            // overload passes the caller's password through unchanged.
            return userDA.ResetPass(Loginid);
        }
        /// <summary>
        /// 重置密码

        /// </summary>
        /// <param name="Loginid"></param>
        /// <returns></returns>
        public LANBEREX.DORTELOR.Entity.Result ResetPass(string Loginid, string password)
        {
            return userDA.ResetPass(Loginid, password);
        }
        #endregion

        #region 设置密保问题和答案
        /// <summary>
        /// 设置密保问题和答案

        /// </summary>
        /// <param name="Loginid"></param>
        /// <param name="question"></param>
        /// <param name="answer"></param>
        public LANBEREX.DORTELOR.Entity.Result SetQuestion(string Loginid, string question, string answer)
        {
            return userDA.SetQuestion(Loginid, question, answer);
        }

        /// <summary>
        /// 获取密保问题

        /// </summary>
        /// <param name="Loginid"></param>
        /// <returns></returns>
        public string GetQuestion(string Loginid)
        {
            // GetQuestion and GetAnswer share UserDA.GetFieldValue and differ only in the column
            // name string they pass: question here and Answer below.
            return userDA.GetFieldValue(Loginid, "question");
        }

        /// <summary>
        /// 获取答案

        /// </summary>
        /// <param name="Loginid"></param>
        /// <returns></returns>
        public string GetAnswer(string Loginid)
        {
            return userDA.GetFieldValue(Loginid, "Answer");
        }
        #endregion

        /// <summary>
        /// 更新库名

        /// </summary>
        public Result UpdateDataBase(string databaseName, int userid)
        {
            return userDA.UpdateDataBase(databaseName, userid);
        }

        /// <summary>
        /// 删除功能权限和数据权限
        /// </summary>
        public Result Del_AllAuthority(string[] disID)
        {
            // The only method that goes through DA_Authority rather than UserDA; the array of IDs
            // is passed as given.
            return da.Del_AllAuthority(disID);
        }
    }
}
