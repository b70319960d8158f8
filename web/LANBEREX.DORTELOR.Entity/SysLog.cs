namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class SysLog
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 日志时间
        /// </summary>
        public int Dates { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// 日志信息
        /// </summary>
        public string Message { get; set; }
    }
}
