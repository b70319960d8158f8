/*
 * Fetches the Remind, PageName and HTMLCode values stored in Remind for one page name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LANBEREX.DORTELOR.Entity;
namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 页面提示数据访问类
    /// </summary>
    public class RemindDA : BaseDA
    {
        /// <summary>
        ///  根据页面名称获取提示数据
        /// </summary>
        /// <param name="strPageName">页面名称</param>
        /// <returns></returns>
        public DataSet GetRemindByPage(string strPageName)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Remind,PageName,HTMLCode ");
            strSql.Append(" FROM Remind where PageName=@PageName");
            SqlParameter[] parameters = { 
                                          AddSqlParameter("@PageName",strPageName,DbType.String) };

            // All matching rows are returned in the DataSet, so a page with several Remind rows
            // gets every one of them.
            return ExecuteReturnDS(strSql.ToString(), parameters);
        }
    }
}
