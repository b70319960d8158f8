/*
 * Business layer for second-level departments and department codes. Every method except IsGZJG
 * passes its arguments straight to the single DA_TwoDepartemtDA created with the object and
 * returns its result unchanged. IsGZJG instead loads all rows through DA_Authority and scans their
 * 工作机构 column for the given name.
 */
using System.Data;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 二级院系(DA_TwoDepartment)、部门代码、工作机构
    /// </summary>
    public class DA_TwoDepartemtBL
    {
        /// <summary>
        /// One data-access object is created per BL instance and shared by all of the pass-through
        /// methods.
        /// </summary>
        DA_TwoDepartemtDA dal = new DA_TwoDepartemtDA();

        /// <summary>
        /// 二级院系列表, 关键字为空时返回全部
        /// </summary>
        public DataSet Get_TwoDepartemt(string strKey)
        {
            return dal.Get_TwoDepartemt(strKey);
        }

        /// <summary>
        /// 增加二级院系, 名称已存在时失败
        /// </summary>
        public Result Add_TwoDepartemt(string classCode, string calssName)
        {
            return dal.Add_TwoDepartemt(classCode, calssName);
        }

        /// <summary>
        /// 修改二级院系名称, 名称不能与其他二级院系重复
        /// </summary>
        public Result Update_DepCode(string calssName, string Id)
        {
            return dal.Update_DepCode(calssName, Id);
        }

        /// <summary>
        /// 按部门名称取部门代码, 不存在时返回空
        /// </summary>
        public string getIDByBumen(string Name)
        {
            return dal.getIDByBumen(Name);
        }

        /// <summary>
        /// 按部门代码取部门(列: 部门代码, 部门名称)
        /// </summary>
        public DataSet getBumenDatsetByID(string ID)
        {
            return dal.getBumenDatsetByID(ID);
        }

        /// <summary>
        /// 是否为角色的工作机构
        /// </summary>
        public bool IsGZJG(string name)
        {
            // Null or empty names return false before any query, so the authority table is not
            // loaded for them.
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // Every call loads the whole authority table and scans it row by row; the first match
            // returns true.
            foreach (DataRow dr in new LANBEREX.DORTELOR.DA.DA_Authority().getAllModel().Tables[0].Rows)
            {
                // The comparison is ordinal and ignores case, so "Abc" matches "abc", but leading
                // or trailing spaces make it miss. A DBNull cell becomes "" and cannot match the
                // non-empty name.
                if (string.Equals(dr["工作机构"].ToString(), name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
