/*
 * Serves the Excel import and export of forms described in DA_FormInfo and related tables, each
 * method running its own query through the BaseDA helpers with no state kept between calls. On
 * import, callers build statements, may let truncatetalbeFirst put a delete in front of the first
 * one, and then pass that same list to ImportSql. On export, getExportData gets a column list from
 * getTableField, which reads the table's columns from the system catalog and strips ignored ones
 * through ReplaceField or ReplaceField2, then selects with that list and renumbers 序号. The other
 * methods look up form settings, stored report SQL and the current school, or delete rows by 录入人.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 高级信息录入以及高级信息导出
    /// </summary>
    public class ImportAndExport : BaseDA
    {
        /// <summary>
        ///  执行导入动作
        /// </summary>
        /// <returns></returns>
        public int ImportSql(List<string> sql)
        {
            // The whole list goes to ExecuteSqlTran in one call, so a delete that
            // truncatetalbeFirst put in front of sqls[0] is executed in the same call as the
            // imported statements.
            return this.ExecuteSqlTran(sql);
        }
        /// <summary>
        /// 根据表名称返回相对应的字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public string getTableField(string tableName,string type)
        {
            // Lists the columns of the user table named @TableName, each wrapped in brackets by
            // the query itself, so a column ID comes back as [ID]; a name that is no user table
            // yields no rows and therefore an empty list.
            string sql = "select '['+c.name+']' from syscolumns c inner join systypes t on c.xusertype=t.xusertype where objectproperty(c.id,'IsUserTable')=1 and object_name(c.id)=@TableName";
            SqlParameter[] parameters = { AddSqlParameter("@TableName", tableName, DbType.String) };
            DataTable dt = ExecuteReturnDS(sql, parameters).Tables[0];
            StringBuilder sb = new StringBuilder();
            // Joins the bracketed names with commas and no trailing comma, e.g. rows [ID], [Name],
            // [Age] give "[ID],[Name],[Age]".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i == (dt.Rows.Count - 1))
                {
                    sb.Append(dt.Rows[i][0].ToString());
                }
                else
                {
                    sb.Append(dt.Rows[i][0].ToString() + ",");
                }
            }
            string result = string.Empty;
            // Only "user" and "admin" are handled; any other type leaves result empty, and
            // getExportData then falls back to "*".
            switch (type)
            { 
                case "user" :
                    result = this.ReplaceField2(tableName,sb.ToString());
                    break;

                case "admin":
                    result = this.ReplaceField(tableName, sb.ToString());
                    break;
            
            }
            // Drops one trailing comma if the chosen helper left one, so the list can be put
            // straight into a select.
            if (result.EndsWith(","))
                result = result.Substring(0, result.Length - 1);
            return result;
        }

        /// <summary>
        ///去掉导入导出需要忽略的列
        /// </summary>
        /// <param name="TableName">表单名称</param>
        /// <param name="Fields">表的所有列</param>
        /// <returns></returns>
        public string ReplaceField(string TableName,string Fields)
        {

            // The added comma makes every field, the last one included, end in "," so each ignored
            // name can be removed as "name," by plain text replacement; the Substring at the end
            // takes the extra comma back off.
            Fields += ",";
            // Reads the comma-separated ignore list for this form; dt.Rows[0] needs at least one
            // DA_FormInfo row with this 表单名称 and ExceRead=1, and throws otherwise. A NULL value
            // gives an empty list and removes nothing.
            string sql = "select 导入导出忽略列2 from dbo.DA_FormInfo where 表单名称=@TableName and ExceRead=1";
            SqlParameter[] parameters = { AddSqlParameter("@TableName", TableName, DbType.String) };
            DataTable dt = ExecuteReturnDS(sql, parameters).Tables[0];
            string[] strAll = dt.Rows[0][0].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strAll.Length; i++)
            {
                // Matching is exact text, so an entry removes a column only when written as the
                // catalog query produced it, with brackets. Example: Fields "[ID],[Name],[Age],"
                // and ignore list "[Name]" leave "[ID],[Age],", which the next step trims to
                // "[ID],[Age]".
                Fields = Fields.Replace(strAll[i] + ",", "");
            }

            Fields = Fields.Substring(0, Fields.Length - 1);

            return Fields;
        }
        /// <summary>
        /// 用户可输入字段格式化
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="Fields"></param>
        /// <returns></returns>
        public string ReplaceField2(string TableName, string Fields)
        {
            // Reads the same 导入导出忽略列2 setting as ReplaceField and strips it by the same steps, so
            // the "user" and "admin" paths of getTableField return the same list.
            Fields += ",";
            string sql = "select 导入导出忽略列2 from dbo.DA_FormInfo where 表单名称=@TableName and ExceRead=1";
            SqlParameter[] parameters = { AddSqlParameter("@TableName", TableName, DbType.String) };
            DataTable dt = ExecuteReturnDS(sql, parameters).Tables[0];
            string[] strAll = dt.Rows[0][0].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strAll.Length; i++)
            {
                Fields = Fields.Replace(strAll[i] + ",", "");
            }

            Fields = Fields.Substring(0, Fields.Length - 1);

            return Fields;
        }
        /// <summary>
        /// 获取系统所有sheel名称
        /// </summary>
        /// <returns></returns>
        public List<string> getAllSheetName()
        {
            List<string> list = new List<string>();
            // Grouping on sheelName returns each non-empty sheet name once.
            string sql = "select sheelName from  dbo.DA_FormInfo where sheelName is not null and sheelName<>'' group by sheelName";
            DataTable dt = ExecuteReturnDS(sql).Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                list.Add(dt.Rows[i][0].ToString());
            }
            return list;

        }
        /// <summary>
        /// 根据SHEELNAME 返回当前SHEEL所有的信息
        /// </summary>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public DataTable getTableInfoBySheetName(string sheetName)
        {
            string sql = "select * from dbo.DA_FormInfo where sheelName=@SheetName and ExceRead='1'";
            SqlParameter[] parameters = { AddSqlParameter("@SheetName", sheetName, DbType.String) };
            return ExecuteReturnDS(sql, parameters).Tables[0];
        }
        /// <summary>
        /// 得到表单列表
        /// </summary>
        /// <returns></returns>
        public DataTable getDA_FormInfoList()
        {
            // Unlike getDA_FormInfoListByUserID, this returns every form with ExcelImport='1'
            // whatever the user, without the ID column, ordered by orderasc.
            string sql = "select 表单名称,RowStartIndex,CellStartIndex,CellCount,SheelName,tablename,表单类型 from dbo.DA_FormInfo where ExcelImport='1'  order by orderasc asc ";
            return ExecuteReturnDS(sql).Tables[0];
        }
        /// <summary>
        /// 得到所有的上报统计已经导入的数据
        /// </summary>
        /// <returns></returns>
        public DataTable getImportALLTotalList()
        {
            string sql = "select * from ImportTotal";
            return ExecuteReturnDS(sql).Tables[0];
        }
        /// <summary>
        /// 获得用户excel上报列表
        /// </summary>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public DataSet GetUserExcelPort(string tablename)
        {
            // Brackets the table name and doubles any "]" so the whole text is read as one
            // identifier, e.g. a]b becomes [a]]b]; the delete and truncate methods below quote
            // their table names the same way.
            string sql = "select * from [" + tablename.Replace("]", "]]") + "]";
            DataSet dt = ExecuteReturnDS(sql);
            return dt;
        }
        /// <summary>
        /// excel 上报表设置成为已经上报
        /// </summary>
        /// <param name="sql">语句</param>
        public void updatauserexcelstate(string sql)
        {
            DataSet dt = ExecuteReturnDS(sql);
        }

        /// <summary> 
        /// 执行一个sql语句 
        /// </summary> 
        /// <param name="strSql">sql语句</param> 
        /// <param name="parameters">SqlParamber数组</param> 
        public void Add_UserExcelPort(String strSql, SqlParameter[] parameters)
        {
            ExecuteNonQuery(strSql, parameters);
        }



        /// <summary>
        ///当前用户可以录入的 所有Excel表单
        /// </summary>
        /// <returns></returns>
        public DataTable getDA_FormInfoListByUserID(string UserID)
        {
            // Appending a comma to ExcelImportUserID lets the LIKE match an ID only as a whole
            // item with a comma in front of it: stored ",3,12" becomes ",3,12," and matches user 3
            // or 12 but not 1 or 2.
            string sql = "select ID,表单名称,RowStartIndex,CellStartIndex,CellCount,SheelName,tablename,表单类型 from dbo.DA_FormInfo where ExcelImport='1' and (ExcelImportUserID + ',') like '%,'+@UserID+',%'";
            SqlParameter[] parameters = { AddSqlParameter("@UserID", UserID, DbType.String) };
            return ExecuteReturnDS(sql, parameters).Tables[0];
        }

        /// <summary>
        /// 得到所有已经上报,但是还没有导入的数据
        /// </summary>
        /// <returns></returns>
        public DataTable getNoImportTotalList()
        {
            string sql = "select * from ImportTotal where ImportType='1' ";
            return ExecuteReturnDS(sql).Tables[0];

        }
        /// <summary>
        /// 根据表名称返回一个表单的信息
        /// </summary>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public DataTable getTableInfoByTableName(string tablename)
        {
            string sql = "select * from dbo.DA_FormInfo where tablename=@TableName and ExceRead='1'";
            SqlParameter[] parameters = { AddSqlParameter("@TableName", tablename, DbType.String) };
            return ExecuteReturnDS(sql, parameters).Tables[0];
        }
        /// <summary>
        /// 根据表单名称返回一个表单的信息
        /// </summary>
        /// <param name="biaodanmingcheng"></param>
        /// <returns></returns>
        public DataTable getListByBiaodan(string biaodanmingcheng)
        {
            string sql = "select * from dbo.DA_FormInfo where 表单名称=@FormName and ExceRead='1'";
            SqlParameter[] parameters = { AddSqlParameter("@FormName", biaodanmingcheng, DbType.String) };
            return ExecuteReturnDS(sql, parameters).Tables[0];
        }
        /// <summary>
        /// 导出高级信息采集，将数据导出到指定的excel报表中
        /// </summary>
        /// <param name="top">查询的数据</param>
        /// <param name="tableName">指定的表名称</param>
        /// <param name="strWhere">条件语句</param>
        /// <param name="type">上报类型</param>
        /// <returns></returns>
        public DataTable getExportData(string top,string tableName, string strWhere, string type,string orderName="")
        {
            string sql = string.Empty;
            // Columns come from the name with "_Lin" removed while rows are read from tableName as
            // given, e.g. Teacher_Lin is exported with the column list of Teacher; an empty list
            // falls back to "*".
            string strTable = getTableField(tableName.Replace("_Lin", ""), type);
            if (string.IsNullOrEmpty(strTable))
            {
                strTable = "*";
            }
            sql = "select " + strTable+ " from " + tableName;
            // strWhere and orderName are appended as SQL text after the keyword; an empty string
            // skips that clause.
            if (strWhere != "")
            {
                sql += " where " + strWhere;
            }
            if (orderName != "")
            {
                sql += " order by " + orderName;
            }
            DataTable dt = ExecuteReturnDS(sql).Tables[0];
            // When the result has a 序号 column it is renumbered 1, 2, 3 and so on in result order;
            // only the returned DataTable changes, nothing is written to the database here.
            if (dt.Columns.IndexOf("序号") > -1)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["序号"] = i + 1;
                }
                return dt;
            }
            else
            {
                return dt;
            }
        }

        /// <summary>
        /// 根据表单名称,判断表单的类型
        /// </summary>
        /// <returns></returns>
        public bool getFormType(string TableName)
        {
            string sql = "select 表单类型 from dbo.DA_FormInfo where 表单名称=@TableName ";
            SqlParameter[] parameters = { AddSqlParameter("@TableName", TableName, DbType.String) };
            DataTable dt = ExecuteReturnDS(sql, parameters).Tables[0];
            // True only when the first matching row's 表单类型 is "0"; with no row for this 表单名称
            // Rows[0] throws. Unlike the other form lookups, this query does not filter on
            // ExceRead.
            if (dt.Rows[0][0].ToString() == "0")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 根据报表名字返回数据表
        /// </summary>
        /// <param name="reportName">已定义好的报表名称</param>
        /// <param name="strWhere">附加搜索条件</param>
        /// <returns></returns>
        public DataTable getReportDataByName(string reportName, string strWhere)
        {
            string strSql = "select [Sql] from dbo.汇总报表SQL where 报表名=@ReportName";
            SqlParameter[] parameters = { AddSqlParameter("@ReportName", reportName, DbType.String) };
            DataTable dt = ExecuteReturnDS(strSql, parameters).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Every [where] marker in the stored SQL is replaced with " where " plus strWhere,
                // e.g. "select * from T [where]" with "a=1" runs "select * from T  where a=1";
                // without the marker strWhere has no effect. An unknown report name returns null,
                // not an empty table.
                return ExecuteReturnDS(dt.Rows[0][0].ToString().Replace("[where]", " where " + strWhere)).Tables[0];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 根据指定学校，指定报表输出数据
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="schoolID"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public DataTable getReportDataByName(string reportName,string schoolID , string year)
        {
            string strSql = "select [Sql] from dbo.汇总报表SQL where 报表名=@ReportName";
            SqlParameter[] parameters = { AddSqlParameter("@ReportName", reportName, DbType.String) };
            DataTable dt = ExecuteReturnDS(strSql, parameters).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // In this overload the stored [Sql] value is used as a stored procedure name,
                // called with @学校代码 and @学年; its first result set is returned, and an unknown
                // report name again gives null.
                string proName = dt.Rows[0][0].ToString();
                SqlParameter[] parr = new SqlParameter[2]; 
                parr[0]=AddSqlParameter("@学校代码",schoolID,DbType.String);
                parr[1]=AddSqlParameter("@学年",year,DbType.String);
                DataSet ds=ExecuteProcReturnDS(proName,parr);
                return ds.Tables[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取当前学校的信息
        /// </summary>
        /// <returns>大学名称,主管部门、隶属关系,创办时间</returns>
        public string getCurrentSchool()
        {
            string sql = "select * from 当前学校 ";
            DataTable dt = ExecuteReturnDS(sql).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            else
            {
                // Joins the first three columns of the first row with commas, so 当前学校 needs at
                // least three columns; an empty table gives "".
                return dt.Rows[0][0].ToString() + "," + dt.Rows[0][1].ToString() + "," + dt.Rows[0][2].ToString();
 
            }
        }

        /// <summary>
        /// 数据库和Excel 匹配关系列表
        /// </summary>
        /// <returns></returns>
        public DataSet dataFormInfoList()
        {
            // In LIKE the underscore matches any one character, so 'View_%' excludes every 表单名称 of
            // five or more characters that starts with View, such as ViewX as well as View_A.
            string sql = "select * from DA_FormInfo where ExceRead='1' and 表单名称 not like'View_%' ";
            DataSet dt = ExecuteReturnDS(sql);
            return dt;
        }
        /// <summary>
        /// 取得当前表已经临时上报的记录
        /// </summary>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public DataSet dataTableList(string tablename)
        {
            string sql = "select * from [" + tablename.Replace("]", "]]") + "] where 录入人!='72'";
            DataSet dt = ExecuteReturnDS(sql);
            return dt;
        }

        /// <summary>
        /// 删除所有的Excel录入 
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="userid"></param>
        public void truncatetalbe(string tablename, string userid)
        {
            // Removes only the rows that @UserID entered in that table.
            string sql = "delete  from  [" + tablename.Replace("]", "]]") + "] where 录入人=@UserID";
            SqlParameter[] parameters = { AddSqlParameter("@UserID", userid, DbType.String) };
            DataSet dt = ExecuteReturnDS(sql, parameters);
        }

        /// <summary>
        /// 删除所有的Excel录入 
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="useridin"></param>
        public void truncatetalbeByErJiShenHe(string tablename, string useridin)
        {
            // useridin is placed inside IN ( ) as given, so it has to be a comma-separated list,
            // e.g. "3,5" deletes the rows of entrants 3 and 5.
            string sql = "delete  from  [" + tablename.Replace("]", "]]") + "] where 录入人 in(" + useridin + " )";
            DataSet dt = ExecuteReturnDS(sql);
        }
        
        /// <summary>
        /// 删除所有的Excel录入 
        /// </summary>
        /// <param name="tablename"></param>
        public void truncatetalbelist(string tablename)
        {
            string sql = "truncate  table  [" + tablename.Replace("]", "]]") + "]";
            DataSet dt = ExecuteReturnDS(sql);
        }

        /// <summary>
        /// 覆盖导入时删除原有的行: 删除语句放在导入的第一条语句前, 与导入在同一事务中(导入失败时原有的行仍在), 不计入导入的行数
        /// </summary>
        /// <param name="sqls">导入的语句</param>
        /// <param name="tablename"></param>
        /// <param name="where">删除的条件, 为 null 时清空整个表</param>
        public void truncatetalbeFirst(List<string> sqls, string tablename, string where)
        {
            // Rewrites sqls[0] in place, so the list must hold at least one statement and this
            // must run before that list goes to ImportSql. With where "录入人=5" and table T, sqls[0]
            // becomes "set nocount on;delete from [T] where 录入人=5;set nocount off;" followed by
            // its old text; nocount is back off before the first imported statement runs.
            string table = "[" + tablename.Replace("]", "]]") + "]";
            sqls[0] = "set nocount on;" + (where == null ? "truncate table " + table : "delete from " + table + " where " + where) + ";set nocount off;" + sqls[0];
        }
    }
}
