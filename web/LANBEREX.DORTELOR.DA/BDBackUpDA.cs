using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 数据库备份、还原
    /// </summary>
    public class BDBackUpDA : BaseDA
    {
        /// <summary>
        /// 备份数据库 dbName 到 path 目录下的 name 文件
        /// </summary>
        public Result BackUpDB(string path, string dbName, string name)
        {
            return ExecuteNonQuery("backup database [" + dbName + "] to disk='" + System.IO.Path.Combine(path, name).Replace("'", "''") + "'");
        }

        /// <summary>
        /// 从 path 目录下的 name 文件 (name 为完整路径时即此文件) 还原数据库 dbName
        /// </summary>
        public Result RestoreDB(string path, string dbName, string name)
        {
            return ExecuteNonQuery("use master; restore database [" + dbName + "] from disk='" + System.IO.Path.Combine(path, name).Replace("'", "''") + "' with replace");
        }

        /// <summary>
        /// 清空数据库: 清除各采集表单及运行记录的数据 (proc_InitData)
        /// </summary>
        public Result ClearDB()
        {
            return ExecuteNonQuery("exec proc_InitData 1");
        }
    }
}
