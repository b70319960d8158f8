/*
 * Looks up one form's description and custom script in DA_FormInfo by its table name and returns
 * them through the two ref arguments.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 表单配置数据层(DA_FormInfo)
    /// </summary>
    public class FormConfigDA : BaseDA
    {
        /// <summary>
        /// 取得表单的说明和自定义脚本
        /// </summary>
        /// <param name="tableName">表单名称</param>
        /// <param name="desc">表单说明</param>
        /// <param name="js">自定义脚本</param>
        public void Get_FormInfo(string tableName, ref string desc, ref string js)
        {
            string sql = "select top 1 表单说明, 自定义脚本 from DA_FormInfo where 表单名称=@表单名称";
            SqlParameter[] pms = {
                AddSqlParameter("@表单名称", tableName ?? "", DbType.String)
            };
            DataSet ds = ExecuteReturnDS(sql, pms);
            // When no row matches, desc and js are left with whatever values the caller passed in;
            // a DBNull column comes back as an empty string through ToString.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                desc = ds.Tables[0].Rows[0]["表单说明"].ToString();
                js = ds.Tables[0].Rows[0]["自定义脚本"].ToString();
            }
        }
    }
}
