/*
 * Holds one course report with its title, aim, content and date, the reporting user and teacher,
 * and the grading state, score and comment.
 */
using System;

namespace LANBEREX.DORTELOR.Entity
{
    public class CourseReport
    {
        public int ReportID { get; set; }
        public int CourseID { get; set; }
        public string ReportTitle { get; set; }
        /// <summary>
        /// ReportDate is non-nullable, so an unset report reads DateTime.MinValue.
        /// </summary>
        public DateTime ReportDate { get; set; }
        public string ReporttAim { get; set; }
        public string ReportContent { get; set; }
        public int TeacherID { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// 是否已评分
        /// </summary>
        public bool IsJudge { get; set; }
        /// <summary>
        /// 比分
        /// </summary>
        public float Score { get; set; }
        /// <summary>
        /// 报告评语
        /// </summary>
        public string Comment { get; set; }
    }
}
