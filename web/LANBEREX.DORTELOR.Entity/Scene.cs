namespace LANBEREX.DORTELOR.Entity
{
    using System;
    /// <summary>
    /// 情景model
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 情景名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 省份
        /// </summary>
        public string Province { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// 情景描述
        /// </summary>
        public string Describe { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public int TypesID { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime AddDate { get; set; }
        /// <summary>
        /// 创建人员
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// 情景对应的data表中的提交记录ID,用逗号分隔
        /// </summary>
        public string DataID { get; set; }
        /// <summary>
        /// 情景创建是否预审
        /// </summary>
        public string Preapproval { get; set; }
    }
}
