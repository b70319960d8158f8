namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 用户类：对应数据库表Users
    /// </summary>
    public class Users
    {
        /// <summary>
        /// ID
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// 用户名,登录名
        /// </summary>
        public string LoginName { get; set; }
        /// <summary>
        /// 用户名,密码
        /// </summary>
        public string LoginPassWord { get; set; }
        /// <summary>
        /// 是否唯一的受理员
        /// </summary>
        public bool IsAppoint { get; set; }
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 学号/工号/手机号
        /// </summary>
        public string UserNo { get; set; }
        
        /// <summary>
        /// 常用问题
        /// </summary>
        public string Question { get; set; }
        /// <summary>
        /// 答案
        /// </summary>
        public string Answer { get; set; }
        /// <summary>
        /// 用户类型
        /// <para>0: student,学生 1: teacher,老师 2: admin,管理员 </para>
        /// <para>3: admin2,管理员2, 4: admin3,机构管理员, 5: sadmin,超级管理员</para>
        /// <para>6: radmin, 资源方管理员</para>
        /// </summary>
        public UserTypeEnum UserType { get; set; }
        /// <summary>
        /// 状态
        /// <para>0:未激活 1:正常 2:冻结</para>
        /// </summary>
        public UserSateEnum UserSate { get; set; }
        /// <summary>
        /// 代课级别
        /// </summary>
        public UserLevelEnum AuditLevel { get; set; }
        /// <summary>
        /// 所属团队ID
        /// </summary>
        public int TeamID { get; set; }

        /// <summary>
        /// self
        /// </summary>
        public string self { get; set; }
        /// <summary>
        /// 时间精确到小时
        /// </summary>
        public string date { get; set; }
        
        /// <summary>
        /// 院校编码
        /// </summary>
        public string SchoolID { get; set; }
        /// <summary>
        /// "系部" 
        /// </summary>
        public string DepName { get; set; }
        /// <summary>
        /// "二级院系"
        /// </summary>
        public string ErJiYuanxi { get; set; }
        /// <summary>
        /// "2014-05-05-09"
        /// </summary>
        public string DataBaseName { get; set; }
        /// <summary>
        /// 角色ID
        /// </summary>
        public string roleID { get; set; }

    }
}
