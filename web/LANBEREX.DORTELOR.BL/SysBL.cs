using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 系统BL
    /// </summary>
    public class SysBL
    {
        /// <summary>
        /// 初始化数据库 (清除所有表中的数据), 并记入系统日志
        /// </summary>
        /// <param name="log">操作人 (UserID)</param>
        /// <returns>执行结果</returns>
        public Result InitDataBase(SysLog log)
        {
            SysDA da = new SysDA();
            Result r = da.InitDataBase();
            log.Message = r.Message;
            da.Add(log);
            return r;
        }
    }
}
