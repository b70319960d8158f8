/*
 * Turns a DataTable into a JSON array of objects, one object per row, keyed by column name and
 * with every value rendered as a string.
 */
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;

namespace LANBEREX.Common
{
    /// <summary>
    /// 转换为 JSON
    /// </summary>
    public class ConvertJson
    {
        /// <summary>
        /// 数据表转为对象数组 [{"列名":"值",...},...], 值为字符串, 空值为 ""
        /// </summary>
        public static string ToJson(DataTable dt)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            foreach (DataRow dr in dt.Rows)
            {
                Dictionary<string, string> row = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // DBNull.ToString() returns an empty string, which is how null cells become
                    // "". Other values use their own ToString, so a DateTime cell is written in
                    // the server's current culture format.
                    row[dc.ColumnName] = dr[dc].ToString();
                }
                rows.Add(row);
            }
            // MaxJsonLength is raised to int.MaxValue so that large tables do not exceed the
            // serializer's default length limit and throw.
            return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(rows);
        }
    }
}
