/*
 * Runs a paged query through the stored procedure P_COM_QUERYBYROWID, passing in the caller's SQL
 * text, page number, page size and sort order. The total number of matching records comes back
 * through an output parameter. That total is appended to the returned DataSet as an extra one-row
 * table named "Count", so one call yields both the page rows and the overall count.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 分页的DA
    /// </summary>
    public class PaginationDA : BaseDA
    {
        /// <summary>
        /// 分页 
        /// </summary>
        /// <param name="p_strSQL">SQL</param>
        /// <param name="p_iPage">开始页码</param>
        /// <param name="p_iPageSize">每页大小</param>
        /// <param name="p_strOrderBy">排序字段</param>
        /// <returns>特定结果集</returns>
        public DataSet GetPagination(string p_strSQL, int p_iPage, int p_iPageSize, string p_strOrderBy)
        {
            try
            {
                //检索所有符合查询条件的记录
                SqlParameter[] pms = new SqlParameter[5];
                //字符串类型:查询脚本
                SqlParameter prm1 = new SqlParameter();
                prm1.ParameterName = "@QueryScript";
                prm1.Value = p_strSQL;
                prm1.DbType = DbType.String;
                prm1.Direction = ParameterDirection.Input;

                //整数类型:查询结束时的实际记录数
                SqlParameter prm2 = new SqlParameter();
                // Output-only: it is sent without a value, and the procedure fills its Value
                // during the call so it can be read afterwards.
                prm2.ParameterName = "@RecordCount";
                prm2.DbType = DbType.Int32;
                prm2.Direction = ParameterDirection.Output;

                //整数类型:当前页号(start from 1)
                SqlParameter prm3 = new SqlParameter();
                prm3.ParameterName = "@Page";
                prm3.Value = p_iPage;
                prm3.DbType = DbType.Int32;
                prm3.Direction = ParameterDirection.Input;

                //整数类型:每页大小
                SqlParameter prm4 = new SqlParameter();
                prm4.ParameterName = "@RecordPerPage";
                prm4.Value = p_iPageSize;
                prm4.DbType = DbType.Int32;
                prm4.Direction = ParameterDirection.Input;

                //字符串类型:排序字段
                SqlParameter prm5 = new SqlParameter();
                prm5.ParameterName = "@OrderBy";
                prm5.Value = p_strOrderBy;
                prm5.DbType = DbType.String;
                prm5.Direction = ParameterDirection.Input;

                //添加参数

                pms[0] = prm1;
                pms[1] = prm2;
                pms[2] = prm3;
                pms[3] = prm4;
                pms[4] = prm5;

                DataSet ds = ExecuteProcReturnDS("P_COM_QUERYBYROWID", pms);

                // If the procedure leaves this output unset or non-numeric, this line throws and
                // the catch below rewraps the error.
                int iRecordCount = int.Parse(prm2.Value.ToString());
                //记数表
                DataTable dtCount = new DataTable("Count");
                DataColumn dataColumn = dtCount.Columns.Add("RecordCount", typeof(int));
                DataRow newrow = dtCount.NewRow();
                newrow["RecordCount"] = iRecordCount;
                dtCount.Rows.Add(newrow);

                // Added after whatever tables the procedure returned, so it is the last table and
                // can also be found by the name "Count".
                ds.Tables.Add(dtCount);

                return ds;
            }
            catch (Exception ex)
            {
                // Only the message is kept; the original exception type and stack trace are
                // replaced by a plain Exception.
                throw new Exception(ex.Message);
            }
        }       
    }
}
