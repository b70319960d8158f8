using System;

namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 提交记录model
    /// </summary>
    public class SubmitRecord
    {
        public int 提交记录ID { get; set; }
        /// <summary>
        /// 提交日期
        /// </summary>
        public DateTime 提交日期 { get; set; }
        /// <summary>
        /// 提交人ID
        /// </summary>
        public int 提交人ID { get; set; }
        /// <summary>
        /// data表中的表单数据ID
        /// </summary>
        public string 表单数据ID { get; set; }
        /// <summary>
        /// 受理人ID
        /// </summary>
        public int 受理人ID { get; set; }
        /// <summary>
        /// 受理ID
        /// </summary>
        public string 受理ID { get; set; }
        /// <summary>
        /// 审核人ID
        /// </summary>
        public int 审核人ID { get; set; }
        /// <summary>
        /// 审核ID
        /// </summary>
        public string 审核ID { get; set; }
        /// <summary>
        /// 资源类型
        /// </summary>
        public int 分类ID { get; set; }
        /// <summary>
        /// 表名
        /// </summary>
        public string 表名 { get; set; }
        /// <summary>
        /// 表单状态
        /// </summary>
        public SubmitStateEnum 状态 { get; set; }
        /// <summary>
        /// 课程ID
        /// </summary>
        public string 课程ID { get; set; }
        /// <summary>
        /// 情景ID
        /// </summary>
        public int 情景ID { get; set; }
    }
}
