namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 资源分享相关的model
    /// </summary>
    public class Resource
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ResourceID { get; set; }
        /// <summary>
        /// 权限
        /// </summary>
        public int Permission { get; set; }
        /// <summary>
        /// 资源类型
        /// </summary>
        public int ResourseType { get; set; }
        /// <summary>
        /// 资源标题
        /// </summary>
        public string ResourseTitle { get; set; }
        /// <summary>
        /// 资源内容
        /// </summary>
        public string ResourseContent { get; set; }
        /// <summary>
        /// 附件
        /// </summary>
        public string Attachment { get; set; }
        /// <summary>
        /// 作者
        /// </summary>
        public int Author { get; set; }
    }
}
