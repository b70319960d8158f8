/*
 * Carries the current school ID, year, read-only flag, bulletin text and platform stop time, all
 * kept as strings, so any parsing is left to callers.
 */
namespace LANBEREX.DORTELOR.Entity
{
    public class CurrentSchool
    {
        public string currentSchoolID { get; set; }
        public string currentYear { get; set; }
        /// <summary>
        /// 是否只读（2015年后是只读）
        /// </summary>
        public string readOnly { get; set; }
        /// <summary>
        /// 公告
        /// </summary>
        public string Bulletin { get; set; }
        /// <summary>
        /// 平台停用时间
        /// </summary>
        public string PrestopTime { get; set; }
    }
}
