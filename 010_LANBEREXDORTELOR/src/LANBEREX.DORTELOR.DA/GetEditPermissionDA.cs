using System.Data;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 填报权限: 用户的角色, 角色可填报的表单
    /// </summary>
    public class GetEditPermissionDA : BaseDA
    {
        /// <summary>
        /// 用户所属的角色(角色, 职务, 工作机构)
        /// </summary>
        public DataTable getPermission(string userID)
        {
            string commStr = "select A.角色,A.职务,A.工作机构 from DA_Authority A inner join DA_RoleConfig B on A.角色=B.角色 where B.教工编号=@UserID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@UserID", userID ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 角色可填报的表单(id, 编号, 软件显示表单名称, 表单名称)
        /// </summary>
        public DataTable getFrom(string role)
        {
            string commStr = "select B.ID as id,B.编号,B.软件显示表单名称,B.表单名称 from DA_Authority A inner join DA_FormInfo B on CHARINDEX(','+CONVERT(varchar(50),B.ID)+',',','+A.内容+',',0)>0 where A.角色=@角色 order by B.orderno";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@角色", role ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 执行数据处理的存储过程 procName (clearDataTable: 数据清理; 一键计算: 表值统计), 成功时为 true
        /// </summary>
        public bool delallData(string procName)
        {
            return ExecuteProcNonQuery(procName, new SqlParameter[0]).Success;
        }

        /// <summary>
        /// 权限查询: mode 1 按用户(姓名或登录名), 2 按表单(编号或名称); 列: 登录名, 姓名, 角色, 表单编号, 表单名称
        /// </summary>
        public DataTable QueryPopedom(string mode, string keyword)
        {
            string commStr = "select U.LoginName as 登录名,U.UserName as 姓名,case when isnull(A.职务,'')='' then A.工作机构 else A.职务 end as 角色,"
                + "F.编号 as 表单编号,F.软件显示表单名称 as 表单名称 from [User] U inner join DA_RoleConfig C on C.教工编号=U.UserID"
                + " inner join DA_Authority A on A.角色=C.角色"
                + " inner join DA_FormInfo F on CHARINDEX(','+CONVERT(varchar(50),F.ID)+',',','+A.内容+',',0)>0";
            if (mode == "2")
            {
                commStr += " where F.编号 like @Like or F.软件显示表单名称 like @Like or F.表单名称 like @Like";
            }
            else
            {
                commStr += " where U.UserName like @Like or U.LoginName like @Like";
            }
            commStr += " order by U.LoginName,F.orderno";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Like", "%" + (keyword ?? "") + "%", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }
    }
}
