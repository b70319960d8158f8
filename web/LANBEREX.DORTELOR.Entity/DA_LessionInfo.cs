namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 课程信息entity
    /// </summary>
    public class DA_LessionInfo
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 课程编码
        /// </summary>
        public string LessionNo { get; set; }
        /// <summary>
        /// 课程名称
        /// </summary>
        public string LessionName { get; set; }
        /// <summary>
        /// 专业大类编码
        /// </summary>
        public string DisciplineNo { get; set; }
        /// <summary>
        /// 专业大类名称
        /// </summary>
        public string DisciplineName { get; set; }
        /// <summary>
        /// 专业小类编码
        /// </summary>
        public string AspectNo { get; set; }
        /// <summary>
        /// 专业小类名称
        /// </summary>
        public string AspectName { get; set; }
        /// <summary>
        /// 课程类型
        /// </summary>
        public string kclx { get; set; }
        /// <summary>
        /// 课程属性
        /// </summary>
        public string kcsx { get; set; }
        /// <summary>
        /// 课程性质
        /// </summary>
        public string kcxz { get; set; }
        /// <summary>
        /// 适用年级
        /// </summary>
        public string sknj { get; set; }
    }
}
