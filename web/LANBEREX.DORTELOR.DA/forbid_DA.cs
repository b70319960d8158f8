using System.Data;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 可复制添加的表单(forbid): 列表页只对 forbidName 中的表单显示 复制添加
    /// </summary>
    public class forbid_DA : BaseDA
    {
        /// <summary>
        /// 全部记录(ID, forbidName, enjoyName)
        /// </summary>
        public DataSet getAll()
        {
            DataSet ds = ExecuteReturnDS("select ID,forbidName,enjoyName from forbid order by ID");
            if (ds.Tables.Count == 0)
            {
                ds.Tables.Add(new DataTable());
            }
            return ds;
        }
    }
}
