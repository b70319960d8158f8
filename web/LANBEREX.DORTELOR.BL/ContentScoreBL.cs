/*
 * Computes the total content score for one submitted work: each call creates a ContentScoreDA and
 * returns its Result unchanged, with no checks of its own.
 */
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 内容得分业务层
    /// </summary>
    public class ContentScoreBL
    {
        /// <summary>
        /// 计算提交作品的内容总分
        /// </summary>
        /// <param name="iSubmitRecordID">作品提交记录ID</param>
        /// <returns>返回执行结果集</returns>
        public Result AddContentScore(int iSubmitRecordID)
        {
            ContentScoreDA CDA = new ContentScoreDA();
            return CDA.AddContentScore(iSubmitRecordID);
        }
    }
}
