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
    }
}
