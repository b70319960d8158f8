namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 专业大类model
    /// </summary>
    public class DA_Discipline
    {
        /// <summary>
        /// 大类编号
        /// </summary>
        public string DisciplineNo { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string DisciplineName { get; set; }
        /// <summary>
        /// 所属院系
        /// </summary>
        public string TwoDepartmentID { get; set; }
    }
}
