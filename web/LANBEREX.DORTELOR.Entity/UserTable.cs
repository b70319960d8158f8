using System.Data;

namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 委托给oledb使用的类
    /// </summary>
    public class UserTable
    {
        /// <summary>
        /// 角色
        /// </summary>
        public string RoleName { get; set; }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }
        public DataTable Data { get; set; }
    }
}
