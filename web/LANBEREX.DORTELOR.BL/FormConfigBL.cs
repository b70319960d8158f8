/*
 * Builds an HTML table of form fields from a database table's columns, reading only the column
 * schema and the distinct 下拉选择数据 types through TemplateDA. Each column that is not a common field
 * becomes one row holding a template tag: a select tag when a dropdown type matches the column,
 * otherwise a text tag. The scripts list gets one entry per tag in the same order, so the caller
 * can pair entries with the generated controls by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using LANBEREX.DORTELOR.DA;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 表单配置业务层
    /// </summary>
    public class FormConfigBL
    {
        /// <summary>
        /// 系统填写的公共列, 不生成控件
        /// </summary>
        private static readonly string[] CommonFields = { "序号", "学校代码", "学年", "录入人", "二级院系", "角色", "审核类型", "审核状态", "审核人" };

        /// <summary>
        /// 按表的列生成表单的字段HTML: 每列一行, 列名作标签;
        /// 在下拉选择数据中有选项的列(Types 为 表名+列名 或 列名)为下拉框, 其余为文本框.
        /// 控件写成模板标签 {text:列名} / {select:列名,items:表:值列,文字列:条件:排序}, 由TemplateBL替换为
        /// id="_C_列名" name="列名" 的控件(下拉框的结束标签在此写出)
        /// </summary>
        /// <param name="table">表单名称(表名)</param>
        /// <param name="scripts">每个控件标签的附加脚本(属性), 按标签出现的顺序, 均为空</param>
        /// <returns>字段HTML</returns>
        public string Get_FormHtml(string table, out ArrayList scripts)
        {
            scripts = new ArrayList();
            TemplateDA da = new TemplateDA();

            //只取表的列
            DataSet dsFields = da.GetData("[" + table.Replace("]", "]]") + "]", "*", "1=0", "");
            // When no table comes back there is no schema to read, so the result is an empty
            // string and scripts stays empty.
            if (dsFields.Tables.Count == 0)
                return "";

            //下拉选择数据的所有类别
            List<string> types = new List<string>();
            // Selecting distinct Types yields each dropdown type once; the list is then used only
            // for membership checks.
            DataSet dsTypes = da.GetData("下拉选择数据", "distinct Types", "", "");
            if (dsTypes.Tables.Count > 0)
            {
                foreach (DataRow dr in dsTypes.Tables[0].Rows)
                    types.Add(dr[0].ToString());
            }

            StringBuilder html = new StringBuilder();
            html.Append("<table class=\"form-table\">\r\n");
            foreach (DataColumn dc in dsFields.Tables[0].Columns)
            {
                string field = dc.ColumnName;
                // System-filled columns get no row and no scripts entry.
                if (Array.IndexOf(CommonFields, field) > -1)
                    continue;

                string type = "";
                // The table-prefixed type wins: for table 学生 and column 性别, type 学生性别 is chosen
                // over 性别 when both exist.
                if (types.Contains(table + field))
                    type = table + field;
                else if (types.Contains(field))
                    type = field;

                // The column name goes into the label and the tag as it stands.
                html.Append("<tr><th>" + field + "</th><td>");
                //类别中有 : } 时不能写进标签
                if (type != "" && type.IndexOf(':') == -1 && type.IndexOf('}') == -1)
                    html.Append("{select:" + field + ",items:下拉选择数据:Value,Keys:Types='" + type.Replace("'", "''") + "':OrderNo}</select>");
                else
                    html.Append("{text:" + field + "}");
                html.Append("</td></tr>\r\n");
                // One entry is added per emitted tag, which keeps scripts aligned with the tags by
                // index.
                scripts.Add("");
            }
            html.Append("</table>");
            return html.ToString();
        }
    }
}
