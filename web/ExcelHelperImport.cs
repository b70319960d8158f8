/*
 * Turns rows read from an Excel sheet into SQL insert statements for a form table; the caller runs
 * them. The column list comes from ImportAndExport.getTableField, and types and nullability come
 * from INFORMATION_SCHEMA. Check tests each value against these and against the options in 下拉选择数据.
 * Rows with errors go to the form's _Lin table with their messages, and clean rows go to the form
 * table guarded against duplicates. Q doubles single quotes in every literal placed into the SQL
 * text.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using LANBEREX.DORTELOR.DA;

/// <summary>
/// Excel 导入: 把读出的行写成插入表单或 表单_Lin 的语句
/// </summary>
public partial class ExcelHelper
{
    /// <summary>
    /// 把 Excel 中读出的行写成插入语句, 每行一条.
    /// data 的各列依次对应表单的导入导出列(ImportAndExport.getTableField: 表的列去掉 导入导出忽略列2; 首列为 [序号] 时 data 的首列是序号, 不导入).
    /// 正确的行插入表单(本校本学年已有各列都相同的行时不插入, 计为重复);
    /// 有错的行(不可空的列为空, 数值列不是数, 有下拉选项的列的值不在选项中)插入 表单_Lin, 错误写在 Yanzheng 列
    /// </summary>
    /// <param name="sheetName">表单名称(表名)</param>
    /// <param name="data">Excel 中读出的行</param>
    /// <param name="SchoolID">学校代码</param>
    /// <param name="year">学年</param>
    /// <param name="userid">录入人</param>
    /// <param name="type">user 或 admin (ImportAndExport.getTableField 的类型)</param>
    public static List<string> ImportAndExports(string sheetName, DataTable data, string SchoolID, string year, string userid, string type)
    {
        List<string> sqls = new List<string>();
        string[] fields = new ImportAndExport().getTableField(sheetName, type).Split(',');
        TemplateDA da = new TemplateDA();
        // meta maps each column name to its schema row. Fields with no such column are skipped
        // below.
        DataSet dsMeta = da.GetData("INFORMATION_SCHEMA.COLUMNS", "COLUMN_NAME,IS_NULLABLE,DATA_TYPE", "TABLE_NAME=N'" + Q(sheetName) + "'", "ORDINAL_POSITION");
        Dictionary<string, DataRow> meta = new Dictionary<string, DataRow>();
        foreach (DataRow dr in dsMeta.Tables[0].Rows)
            meta[dr["COLUMN_NAME"].ToString()] = dr;

        // Table names are bracketed with any ] doubled.
        string table = "[" + sheetName.Replace("]", "]]") + "]";
        string lin = "[" + (sheetName + "_Lin").Replace("]", "]]") + "]";
        string common = "N'" + Q(SchoolID) + "',N'" + Q(year) + "',N'" + Q(userid) + "'";
        foreach (DataRow row in data.Rows)
        {
            StringBuilder cols = new StringBuilder();
            StringBuilder vals = new StringBuilder();
            StringBuilder same = new StringBuilder();
            StringBuilder errors = new StringBuilder();
            for (int i = 0; i < fields.Length; i++)
            {
                // Field names may arrive padded or bracketed; both are stripped before the lookup.
                string field = fields[i].Trim().TrimStart('[').TrimEnd(']');
                // The skipped fields are never read from the sheet, and the three fixed ones are
                // filled from common. i still advances, so each data column stays paired with its
                // field.
                if (!meta.ContainsKey(field) || field == "序号" || field == "学校代码" || field == "学年" || field == "录入人")
                    continue;
                // A row shorter than the field list gives empty values for the missing trailing
                // columns.
                string value = i < data.Columns.Count ? row[i].ToString().Trim() : "";
                string error = Check(da, sheetName, field, meta[field], ref value);
                if (error != "")
                    errors.Append(error + ";");
                cols.Append("[" + field + "],");
                // Empty values are stored as null and compared with is null, so two rows both
                // blank in a column still count as equal.
                vals.Append(value == "" ? "null," : "N'" + Q(value) + "',");
                same.Append(value == "" ? " and [" + field + "] is null" : " and [" + field + "]=N'" + Q(value) + "'");
            }
            if (errors.Length > 0)
            {
                sqls.Add("insert into " + lin + " (" + cols + "[学校代码],[学年],[录入人],[Yanzheng]) values (" + vals + common + ",N'" + Q(errors.ToString()) + "')");
            }
            else
            {
                // Through insert ... select ... where not exists, a clean row inserts nothing when
                // this school and year already hold a row equal in every imported column.
                sqls.Add("insert into " + table + " (" + cols + "[学校代码],[学年],[录入人]) select " + vals + common
                    + " where not exists (select 1 from " + table + " where [学校代码]=N'" + Q(SchoolID) + "' and [学年]=N'" + Q(year) + "'" + same + ")");
            }
        }
        return sqls;
    }

    /// <summary>
    /// 检查一个值, 返回错误(没有时为空). 有下拉选项的列填的是选项的文字时, value 改为选项的值
    /// </summary>
    private static string Check(TemplateDA da, string table, string field, DataRow meta, ref string value)
    {
        // An empty value is an error only for a NOT NULL column, e.g. an empty 姓名 with IS_NULLABLE
        // NO gives 姓名不能为空.
        if (value == "")
            return meta["IS_NULLABLE"].ToString() == "NO" ? field + "不能为空" : "";
        string dataType = meta["DATA_TYPE"].ToString().ToLower();
        double d;
        // Numeric types are only checked with double.TryParse, so 12.5 passes even for an int
        // column.
        if ((dataType.Contains("int") || dataType == "decimal" || dataType == "numeric" || dataType == "float" || dataType == "real" || dataType == "money")
            && !double.TryParse(value, out d))
            return field + "应为数字";
        // Options are found by the key table+field or by the bare field name, in OrderNo order. A
        // column with no options accepts any value.
        DataSet items = da.GetData("下拉选择数据", "Value,Keys", "Types=N'" + Q(table + field) + "' or Types=N'" + Q(field) + "'", "OrderNo");
        if (items.Tables.Count == 0 || items.Tables[0].Rows.Count == 0)
            return "";
        foreach (DataRow item in items.Tables[0].Rows)
        {
            if (item["Value"].ToString() == value)
                return "";
            // A value equal to an option's Keys is replaced by that option's Value, and the
            // replaced value is what gets inserted.
            if (item["Keys"].ToString() == value)
            {
                value = item["Value"].ToString();
                return "";
            }
        }
        return field + "的值不在下拉选项中";
    }

    private static string Q(string s)
    {
        return (s ?? "").Replace("'", "''");
    }
}
