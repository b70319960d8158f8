using System;

namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 文件共享
    /// </summary>
    public class ShareFiles
    { /// <summary>
        /// 主键ID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 附件名称
        /// </summary>
        public string AttachName { get; set; }
        /// <summary>
        /// 附件类型
        /// </summary>
        public string AttachType { get; set; }
        /// <summary>
        /// 附件路径
        /// </summary>
        public string AttachPath { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public string FileSize { get; set; }
        /// <summary>
        /// 上传日期
        /// </summary>
        public DateTime CreatedDate { get; set; }
    }
}
