namespace LANBEREX.DORTELOR.Entity
{
    public class DA_Aspect
    {
        /// <summary>
        /// 专业小类编码（主键）
        /// </summary>
        public string AspectNo { get; set; }
        /// <summary>
        /// 专业小类名称
        /// </summary>
        public string AspectName { get; set; }
        /// <summary>
        /// 专业大类编号
        /// </summary>
        public string DisciplineNo { get; set; }
        /// <summary>
        /// 专业大类名称
        /// </summary>
        public string DisciplineName { get; set; }
        /// <summary>
        /// 所属院系
        /// </summary>
        public string TwoDepartmentID { get; set; }

        public string zhuanye_dalei { get; set; }
        public string zhuanye_xiaolei { get; set; }
    }
}
