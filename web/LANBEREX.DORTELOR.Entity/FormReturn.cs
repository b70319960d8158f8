namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 公用类:视图成绩
    /// </summary>
    public class FormReturn
    {
        /// <summary>
        /// js脚本
        /// </summary>
        public string js
        {
            get;
            set;
        }
        /// <summary>
        /// 返回值：1/0
        /// </summary>
        public string flag
        {
            get;
            set;
        }
        /// <summary>
        /// 要跳转的路径
        /// </summary>
        public string url
        {
            get;
            set;
        }
        /// <summary>
        /// 表名
        /// </summary>
        public string table
        {
            get;
            set;
        }
    }
}
