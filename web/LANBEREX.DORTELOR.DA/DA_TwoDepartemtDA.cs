/*
 * Looks up department codes in the 部门代码 table. One method confirms that a single code exists by
 * querying it back; the other lists every code with its name.
 */
using System.Data;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 数据操作类:DA_TwoDepartment (二级院系、部门代码), 成员见 DA_TwoDepartemt
    /// </summary>
    public class DA_TwoDepartemtDA : DA_TwoDepartemt
    {
        /// <summary>
        /// 按部门代码取部门代码, 不存在时返回空
        /// </summary>
        public string getIDByBumenDaima(string Daima)
        {
            string id = string.Empty;
            string commStr = "select 部门代码,部门名称 from 部门代码 where 部门代码=@Daima";
            // A null code is sent as an empty string, so the query still runs and matches no row
            // instead of taking a null parameter.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Daima", Daima ?? "", DbType.String) };
            DataSet ds = ExecuteReturnDS(commStr, paras);
            // Both checks guard the indexing below: with no table or no row, id stays
            // string.Empty.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                id = ds.Tables[0].Rows[0]["部门代码"].ToString();
            }
            return id;
        }

        /// <summary>
        /// 全部二级部门院系(部门代码, 二级部门院系名称)
        /// </summary>
        public DataSet getAllBumenModel()
        {
            // Aliasing 部门名称 as 二级部门院系名称 fixes the column name callers read, and ordering by code
            // keeps the list order stable.
            return ExecuteReturnDS("select 部门代码,部门名称 as 二级部门院系名称 from 部门代码 order by 部门代码");
        }
    }
}
