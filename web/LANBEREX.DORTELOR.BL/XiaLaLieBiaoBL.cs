/*
 * Forwards list queries to the XiaLaLieBiao data class and returns its DataSets: by a type string,
 * by three code values, and by a BJDM code. Each instance holds one readonly XiaLaLieBiao that all
 * three methods share.
 */
using System.Data;
using LANBEREX.DORTELOR.DA;   //加入DA层引用

namespace LANBEREX.DORTELOR.BL
{
    #region 自动创建

    /// <summary>
    /// 业务逻辑类XiaLaLieBiaoBL 的摘要说明

    /// </summary>
    public class XiaLaLieBiaoBL
    {
        private readonly XiaLaLieBiao dal = new XiaLaLieBiao();
        public XiaLaLieBiaoBL()
        { }
        #region 在BL层下得到相应DataSet
        /// <summary>
        /// 得到下拉表的内容根据Types
        /// </summary>
        public DataSet getListByTypes(string typs)
        {
            return dal.getListByTypes(typs);
        }
        public DataSet getListByKechengdaima(string daima, string zyfxdm, string SKNJ)
        {
            // The three strings are passed in the same order they arrive, with no check for null
            // or empty.
            return dal.getListByKechengdaima(daima, zyfxdm, SKNJ);
        }
        /// <summary>
        /// 根据班级代码得到专业及专业方向数据
        /// </summary>
        /// <param name="BJDM"></param>
        /// <returns></returns>
        public DataSet getListgetZYZYFXByBJDM(string BJDM)
        {
            return dal.getListgetZYZYFXByBJDM(BJDM);
        }
        #endregion
    }
    #endregion

}
