/*
 * Reads and edits the mapping of users to roles held in DA_RoleConfig. It joins DA_Authority for a
 * role's display title and [User] for user names. Each query is a parameterised statement run
 * through the BaseDA helpers, and a null id is sent as an empty string, so no parameter carries
 * null. The write methods return only the Success flag of the helper's Result, and Paras supplies
 * the @UserID/@RoleID pair shared by the count, insert, delete and update statements.
 */
using System.Data;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 分配权限: 用户与角色的对应(DA_RoleConfig, 教工编号 为 [User].UserID, 角色 为 DA_Authority.角色)
    /// </summary>
    public class AdmeasurePurviewDA : BaseDA
    {
        /// <summary>
        /// 角色名称: 职务为空时为工作机构
        /// </summary>
        private const string RoleName = "case when isnull(A.职务,'')='' then A.工作机构 else A.职务 end";

        /// <summary>
        /// 全部角色(角色, 职务, 工作机构, 角色职责描述)
        /// </summary>
        public DataTable getRoleList()
        {
            // The RoleName expression fills the 职务 column. A role whose 职务 is NULL or '' shows its
            // 工作机构 there instead.
            string commStr = "select A.角色," + RoleName + " as 职务,A.工作机构,A.角色职责描述 from DA_Authority A order by A.角色";
            return ExecuteReturnDS(commStr).Tables[0];
        }

        /// <summary>
        /// 用户所属的角色(教工编号, 角色)
        /// </summary>
        public DataTable getUserRole(string userid)
        {
            string commStr = "select 教工编号,角色 from DA_RoleConfig where 教工编号=@UserID";
            // getUserRole reads DA_RoleConfig alone, so it also returns mappings whose role or
            // user row no longer exists.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@UserID", userid ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 角色中的用户(角色, 职务, userid, username); 没有用户的角色有一行, 其 userid 为空
        /// </summary>
        public DataTable getRoleUser(string roleid)
        {
            // Starting from DA_Authority with left joins keeps the role row even when nobody holds
            // it, so the page can still show the role's title. A role held by two users appears
            // twice, ordered by UserID.
            string commStr = "select A.角色," + RoleName + " as 职务,U.UserID as userid,U.UserName as username from DA_Authority A"
                + " left join DA_RoleConfig C on C.角色=A.角色 left join [User] U on U.UserID=C.教工编号 where A.角色=@RoleID order by U.UserID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@RoleID", roleid ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 用户所属的角色(角色, 职务, userid, username)
        /// </summary>
        public DataTable getUserRoleByUserID(string userid)
        {
            // Inner joins drop mappings whose role or user no longer exists, so for the same user
            // this can return fewer rows than getUserRole.
            string commStr = "select A.角色," + RoleName + " as 职务,U.UserID as userid,U.UserName as username from DA_RoleConfig C"
                + " inner join DA_Authority A on A.角色=C.角色 inner join [User] U on U.UserID=C.教工编号 where C.教工编号=@UserID order by A.角色";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@UserID", userid ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 按姓名或登录名查找审核人员([User].UserType 4), 供分配角色
        /// </summary>
        public DataTable getUserList(string likeName)
        {
            string commStr = "select UserID,LoginName,UserName,ErJiYuanxi from [User] where UserType=4 and (UserName like @Like or LoginName like @Like) order by UserID";
            // The term is wrapped in % on both sides, so a null or empty likeName matches every
            // UserType 4 user. A % or _ typed into the search acts as a wildcard.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Like", "%" + (likeName ?? "") + "%", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 全部用户角色对应
        /// </summary>
        public DataTable getRoleConfig()
        {
            // This returns every mapping without filter or order.
            return ExecuteReturnDS("select 教工编号,角色 from DA_RoleConfig").Tables[0];
        }

        /// <summary>
        /// 用户在该角色中的记录数
        /// </summary>
        public int BoolUserRoleByUseridandRoleId(string userid, string roleid)
        {
            // The insert in addUserRole does not look for an existing pair, so a count above 0
            // here is how a duplicate mapping can be told apart first.
            string commStr = "select count(1) from DA_RoleConfig where 教工编号=@UserID and 角色=@RoleID";
            return ExecuteScalarCount(commStr, Paras(userid, roleid));
        }

        /// <summary>
        /// 把用户加入角色
        /// </summary>
        public bool addUserRole(string userid, string roleid)
        {
            string commStr = "insert into DA_RoleConfig(教工编号,角色) values(@UserID,@RoleID)";
            return ExecuteNonQuery(commStr, Paras(userid, roleid)).Success;
        }

        /// <summary>
        /// 把用户移出角色
        /// </summary>
        public bool delUserRole(string userid, string roleid)
        {
            string commStr = "delete from DA_RoleConfig where 教工编号=@UserID and 角色=@RoleID";
            return ExecuteNonQuery(commStr, Paras(userid, roleid)).Success;
        }

        /// <summary>
        /// 把用户的角色改为该角色
        /// </summary>
        public bool EditUserRole(string userid, string roleid)
        {
            // The update has no condition on the old role, so every mapping row of the user is
            // switched to roleid. A user in three roles ends up with three rows of the same role.
            string commStr = "update DA_RoleConfig set 角色=@RoleID where 教工编号=@UserID";
            return ExecuteNonQuery(commStr, Paras(userid, roleid)).Success;
        }

        /// <summary>
        /// 用户、角色参数
        /// </summary>
        private SqlParameter[] Paras(string userid, string roleid)
        {
            // A new array is built on each call because an SqlParameter can belong to only one
            // command's parameter collection.
            return new SqlParameter[]{
                                         AddSqlParameter("@UserID", userid ?? "", DbType.String),
                                         AddSqlParameter("@RoleID", roleid ?? "", DbType.String)
                                     };
        }
    }
}
