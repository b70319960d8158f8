namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 团队
    /// </summary>
    public class Team
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int TeamID { get; set; }
        /// <summary>
        /// 团队名称
        /// </summary>
        public string TeamName { get; set; }
    }
}
