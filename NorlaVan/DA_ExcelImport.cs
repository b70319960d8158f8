/*
 * Data access for spreadsheet import and export, driven by configuration rows in DA_FormInfo that
 * name each form, its table, its sheet, its layout indexes and the columns to ignore. Queries go
 * through the BaseDA helpers, mostly ExecuteReturnDS, which logs failures and returns its DataSet
 * without rethrowing. Export builds a column list from the table's catalog entry, strips the
 * ignored columns and then selects the data. Import runs its statements as one transaction through
 * ExecuteSqlTran. Report data comes from SQL text or a procedure name stored in 汇总报表SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;

namespace NorlaVan
{
    public class ImportAndExport : BaseDA
    {
        public ImportAndExport()
        { }

        /// 执行多条SQL语句，实现数据库事务。
        /// 返回成功数
        public int ImportSql(List<string> sql)
        {
            // Returns the total rows affected when every statement succeeds. On failure the whole
            // batch is rolled back and the result is minus the 1-based position of the failing
            // statement, so a failure in the third statement returns -3. Entries whose trimmed
            // text is at most one character are skipped.
            return ExecuteSqlTran(sql);
        }
        //获取表的字段
        public string getTableField(string tableName, string type)
        {
            // Each column name comes back already wrapped in brackets, such as [Name], so the
            // ignore lists in DA_FormInfo only match entries written in the same bracketed form.
            string commStr = "select '['+c.name+']' from syscolumns c inner join systypes t on c.xusertype=t.xusertype where objectproperty(c.id,'IsUserTable')=1 and object_name(c.id)=@tableName";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@tableName", tableName ?? "", DbType.String) };
            System.Data.DataTable dt = ExecuteReturnDS(commStr, paras).Tables[0];
            StringBuilder fiedls = new StringBuilder();

            // The last row gets no trailing comma: columns A, B and C yield "[A],[B],[C]".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i == dt.Rows.Count - 1)
                {
                    fiedls.Append(dt.Rows[i][0].ToString());
                }
                else fiedls.Append(dt.Rows[i][0].ToString() + ",");
            }
            string str = string.Empty;
            // Any type other than user or admin leaves str empty, which getExportData turns into
            // select *.
            switch (type)
            {
                case "user":
                    str = ReplaceField2(tableName, fiedls.ToString());
                    break;
                case "admin":
                    str = ReplaceField(tableName, fiedls.ToString());
                    break;
            }
            if (str.EndsWith(","))
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        public string ReplaceField(string TableName, string Fields)
        {
            // Appending a comma makes the last name end in a comma like the others, so removing
            // "name," strips whole entries anywhere in the list.
            Fields += ",";
            string commStr = "select 导入导出忽略列 from dbo.DA_FormInfo where 表单名称=@TableName and ExceRead=1";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@TableName", TableName ?? "", DbType.String) };
            System.Data.DataTable dt = ExecuteReturnDS(commStr, paras).Tables[0];
            // Only the first matching config row is used; no row means nothing is ignored.
            string[] notFields = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            for (int i = 0; i < notFields.Length; i++)
            {
                Fields = Fields.Replace(notFields[i] + ",", "");
            }
            // Worked example: "[A],[B],[C]" becomes "[A],[B],[C],", ignoring "[B]" leaves
            // "[A],[C],", and dropping the final character returns "[A],[C]".
            Fields = Fields.Substring(0, Fields.Length - 1);
            return Fields;
        }

        public string ReplaceField2(string TableName, string Fields)
        {
            Fields += ",";
            string commStr = "select 导入导出忽略列2 from dbo.DA_FormInfo where 表单名称=@TableName and ExceRead=1";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@TableName", TableName ?? "", DbType.String) };
            System.Data.DataTable dt = ExecuteReturnDS(commStr, paras).Tables[0];
            // Same steps as ReplaceField, but the ignore list is read from the 导入导出忽略列2 column.
            string[] notFields = dt.Rows[0][0].ToString().Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < notFields.Length; i++)
            {
                Fields = Fields.Replace(notFields[i] + ",", "");
            }
            Fields = Fields.Substring(0, Fields.Length - 1);
            return Fields;
        }

        public List<string> getAllSheetName()
        {
            List<string> list = new List<string>();
            // Grouping by sheelName returns each non-empty sheet name once.
            string commStr = "select sheelName from  dbo.DA_FormInfo where sheelName is not null and sheelName<>'' group by sheelName";
            System.Data.DataTable dt = ExecuteReturnDS(commStr).Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                list.Add(dt.Rows[i][0].ToString());
            }
            return list;
        }

        public System.Data.DataTable getTableInfoBySheetName(string sheetName)
        {
            string commStr = "select * from dbo.DA_FormInfo where sheelName=@sheetName and ExceRead='1'";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@sheetName", sheetName ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }
        /// 
        /// 获取导入模块列表
        /// 
        /// 导入模块数据集
        public System.Data.DataTable getDA_FormInfoList()
        {
            // Lists only forms enabled for import, together with their RowStartIndex,
            // CellStartIndex and CellCount layout values.
            string commStr = "select 表单名称,RowStartIndex,CellStartIndex,CellCount,SheelName,tablename,表单类型 from dbo.DA_FormInfo where ExcelImport='1'";
            return ExecuteReturnDS(commStr).Tables[0];
        }
        /// 
        ///更新用户面板导入状态
        /// 
        public void updatauserexcelstate(string sql)
        {
            // Runs the caller's SQL text unchanged; failures are only logged by ExecuteReturnDS
            // and nothing is returned.
            ExecuteReturnDS(sql);
        }
        public System.Data.DataTable getDA_FormInfoListByUserID(string UserID)
        {
            string commStr = "select ID,表单名称,RowStartIndex,CellStartIndex,CellCount,SheelName,tablename,表单类型 from dbo.DA_FormInfo where ExcelImport='1' and (ExcelImportUserID + ',') like @UserID";
            // ExcelImportUserID plus a trailing comma is matched against %,ID,%, so an ID matches
            // only between commas. For ID 15 the list ",3,15" becomes ",3,15," and matches, while
            // ID 1 does not.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@UserID", "%," + UserID + ",%", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        public System.Data.DataTable getImportTotalList()
        {
            string commStr = "select * from ImportTotal where ImportType='1';";
            return ExecuteReturnDS(commStr).Tables[0];
        }
        public void updateImportTotal(string ID)
        {
            // Clears the flag for one row only if it is still 1, so a repeated call changes
            // nothing.
            string commStr = "update ImportTotal set ImportType=0 where ImportType='1' and ID=@ID ";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@ID", ID ?? "", DbType.String) };
            ExecuteReturnDS(commStr, paras);
        }
        public string getSheetNamebyTableName(string tableName)
        {
            string commStr = "select SheelName from DA_FormInfo where 表单名称=@tableName";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@tableName", tableName ?? "", DbType.String) };
            System.Data.DataTable dt = ExecuteReturnDS(commStr, paras).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // First match wins; an unknown form name returns an empty string.
                return dt.Rows[0][0].ToString();
            }
            else return "";
        }
        public DataTable getTableInfoByTableName(string tablename)
        {
            string strsql = "select * from dbo.DA_FormInfo where tablename=@tablename and ExceRead='1'";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@tablename", tablename ?? "", DbType.String) };
            return ExecuteReturnDS(strsql, paras).Tables[0];
        }
        public DataTable getListByBiaodan(string biaodanmingcheng)
        {
            string strsql = "select * from dbo.DA_FormInfo where 表单名称=@biaodanmingcheng and ExceRead='1'";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@biaodanmingcheng", biaodanmingcheng ?? "", DbType.String) };
            return ExecuteReturnDS(strsql, paras).Tables[0];
        }
        /// 
        /// 获取导出的数据
        /// 
        public System.Data.DataTable getExportData(string top, string tableName, string strWhere, string type, string orderName = "")
        {
            // fields is either a bracketed list or empty; empty falls back to *.
            string fields = getTableField(tableName, type);
            if (fields == "")
            {
                fields = "*";
            }
            string commStr = "select " + fields + " from " + tableName;
            if (strWhere != "")
            {
                // strWhere and orderName are appended as text, so callers pass clause bodies
                // without the WHERE or ORDER BY keywords; an empty string skips the clause.
                commStr += " where " + strWhere;
            }
            if (orderName != "")
            {
                commStr += " order by " + orderName;
            }
            System.Data.DataTable dt = ExecuteReturnDS(commStr).Tables[0];
            if (dt.Columns.IndexOf("序号") > -1)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Renumbers 序号 from 1 to n in result order, replacing whatever the database
                    // held; the change is made in the returned table only and is not written back.
                    dt.Rows[i]["序号"] = i + 1;
                }
                return dt;
            }
            return dt;
        }
        public bool getFormType(string TableName)
        {
            string commStr = "select 表单类型 from dbo.DA_FormInfo where 表单名称=@TableName ";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@TableName", TableName ?? "", DbType.String) };
            System.Data.DataTable dt = ExecuteReturnDS(commStr, paras).Tables[0];
            // True only when the first matching row's 表单类型 is the text "0".
            if (dt.Rows[0][0].ToString() == "0") return true; else
                return false;
        }
        public System.Data.DataTable getReportDataByName(string reportName, string strWhere)
        {
            string commStr = "select [Sql] from dbo.汇总报表SQL where 报表名=@reportName";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@reportName", reportName ?? "", DbType.String) };
            System.Data.DataTable dt = ExecuteReturnDS(commStr, paras).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Every [where] marker in the stored SQL is replaced, so "select * from T [where]"
                // with strWhere "a=1" becomes "select * from T  where a=1". An unknown report name
                // returns null.
                string sql = dt.Rows[0][0].ToString().Replace("[where]", " where " + strWhere);
                return ExecuteReturnDS(sql).Tables[0];
            }
            else return null;
        }
        public System.Data.DataTable getReportDataByName(string reportName, string schoolID, string year)
        {
            string commStr = "select [Sql] from dbo.汇总报表SQL where 报表名=@reportName";
            SqlParameter[] reportParas = new SqlParameter[] { AddSqlParameter("@reportName", reportName ?? "", DbType.String) };
            System.Data.DataTable dt = ExecuteReturnDS(commStr, reportParas).Tables[0];
            if (dt.Rows.Count > 0)
            {
                string sql = dt.Rows[0][0].ToString();
                SqlParameter[] paras = new SqlParameter[2];
                paras[0] = AddSqlParameter("@学校代码", schoolID, DbType.String);
                paras[1] = AddSqlParameter("@学年", year, DbType.String);
                // Here the stored text is used as a stored procedure name with @学校代码 and @学年.
                // Unlike the other queries, ExecuteProcReturnDS rethrows errors to the caller.
                DataSet ds = ExecuteProcReturnDS(sql, paras);
                return ds.Tables[0];
            }
            else return null;
        }


        public string getCurrentSchool()
        {
            string commStr = "select * from 当前学校 ";
            System.Data.DataTable dt = ExecuteReturnDS(commStr).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            else return dt.Rows[0][0].ToString() + "," + dt.Rows[0][1].ToString() + "," + dt.Rows[0][2].ToString();
        }
        //获取用户上传数据
        public System.Data.DataSet GetUserExcelPort(string tablename)
        {
            string commStr = "select * from " + QuoteName(tablename);
            System.Data.DataSet ds = ExecuteReturnDS(commStr);
            return ds;
        }
        public System.Data.DataSet dataFormInfoList()
        {
            // In LIKE the underscore matches any single character, so every name that starts with
            // View followed by at least one more character is excluded.
            string commStr = "select * from DA_FormInfo where ExceRead='1' and 表单名称 not like'View_%' ";
            System.Data.DataSet ds = ExecuteReturnDS(commStr);
            return ds;
        }
        public System.Data.DataSet dataTableList(string tablename)
        {

            // Rows whose 录入人 is NULL are also dropped, since != against NULL is not true in SQL.
            string commStr = "select * from " + QuoteName(tablename) + " where 录入人!='72'";
            System.Data.DataSet ds = ExecuteReturnDS(commStr);
            return ds;
        }
        public void truncatetalbe(string tablename, string userid)
        {
            // Deletes only the given user's rows, not the whole table; errors are logged and no
            // row count is returned.
            string commStr = "delete  from  " + QuoteName(tablename) + " where 录入人=@userid";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@userid", userid ?? "", DbType.String) };
            ExecuteReturnDS(commStr, paras);
        }
        public DataSet getlistbysql(string sql)
        {
            // Executes any SQL text passed in and returns its result sets.
            return ExecuteReturnDS(sql);
        }

        private static string QuoteName(string name)
        {
            // Doubles each closing bracket so the name stays one bracketed identifier: "a]b"
            // becomes "[a]]b]" and null becomes "[]".
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }
    }

}
