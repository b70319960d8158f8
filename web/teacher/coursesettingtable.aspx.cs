/*
 * Renders every row of View_coursesettingtable as an HTML table on the first request and exports
 * the same query to an Excel file on a button click. Page_Load builds the markup into the
 * protected htmlvalue string. It hides the zwsj element only when markup was produced. On any
 * error it discards the partial markup and registers a startup alert. btnUpload_Click runs the
 * query again into a local DataSet rather than reading the static datalist field.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class teacher_coursesettingtable : System.Web.UI.Page
{
    protected string htmlvalue = string.Empty;
    /// <summary>
    /// Being static, this field is shared by every request and every user of the page. Each first
    /// load replaces it with the newest result.
    /// </summary>
    protected static DataSet datalist = new DataSet();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            System.Text.StringBuilder strbuilder = new System.Text.StringBuilder();
            string sql = "select ID,授课年级,课程代码,课程名称,所属专业代码,所属专业名称,专业方向代码,专业方向名称,课程类型,课程属性,课程性质 from View_coursesettingtable";
            LANBEREX.DORTELOR.DA.TemplateDA p = new LANBEREX.DORTELOR.DA.TemplateDA();
            DataSet ds = p.getErrorSource(sql);
            try
            {
                datalist = ds;
                if (ds.Tables[0].Rows.Count > 0)
                {
                    strbuilder.Append(" <div class=\"tab-list\"> <table id='datalist'>");
                    strbuilder.Append(" <thead><tr>");
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        string strname = ds.Tables[0].Columns[i].ColumnName;
                        strbuilder.Append("<th>" + strname + "</th>");
                    }
                    strbuilder.Append("</tr> </thead>");
                    for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        // Even rows (0, 2, 4, …) get the hover class and odd rows get none, so the
                        // style alternates row by row.
                        if (j % 2 == 0)
                        {
                            strbuilder.Append("<tr class='hover' style=' text-align:center'>");
                        }
                        else
                        {
                            strbuilder.Append("<tr style=' text-align:center'>");
                        }
                        for (int z = 0; z < ds.Tables[0].Columns.Count; z++)
                        {
                            // Cells of a column named 角色 are not written. The header loop above
                            // does not apply this check.
                            if (ds.Tables[0].Columns[z].ColumnName != "角色")
                            {
                                string content = ds.Tables[0].Rows[j][z].ToString().Trim();
                                // The visible text is cut to a budget taken from the header's
                                // GetStringLength, and the budget is doubled only when the table
                                // has at most 10 columns. This query has 11 columns, so no
                                // doubling happens. Example: if the header gives 8 and the content
                                // is 20 characters, it becomes its first 8 characters plus "...".
                                // If the budget exceeds the content's Length, the text stays
                                // whole.
                                int a = LANBEREX.Common.Utils.GetStringLength(ds.Tables[0].Columns[z].ColumnName);
                                if (LANBEREX.Common.Utils.GetStringLength(content) > a)
                                {
                                    if (ds.Tables[0].Columns.Count <= 10)
                                    {
                                        a = a * 2;
                                    }
                                    if (a > content.Length)
                                    {
                                        a = content.Length;
                                    }
                                    else
                                    {
                                        content = content.Substring(0, a) + "...";
                                    }
                                }
                                // Both the tooltip and the cell text are HTML-encoded. The title
                                // carries the untruncated value, so the full text stays readable
                                // on hover.
                                strbuilder.Append("<td title='" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[j][z].ToString().Trim()) + "'>" + HttpUtility.HtmlEncode(content) + "</td>");
                            }
                        }
                        strbuilder.Append("</tr>");
                    }
                    strbuilder.Append("</table></div><br/><br/>");
                }
            }
            catch (Exception)
            {
                // Clearing the builder drops any half-built table. As a result, htmlvalue ends
                // empty and zwsj stays visible alongside the alert.
                strbuilder.Length = 0;
                ClientScript.RegisterStartupScript(GetType(), "loaderror", "alert('数据加载失败');", true);
            }
            htmlvalue = strbuilder.ToString();
            // The markup is non-empty only when the view returned at least one row without error.
            if (!string.IsNullOrEmpty(htmlvalue))
            {
                this.zwsj.Attributes.Add("style", "display:none;");
            }
        }
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // The catch below rethrows ThreadAbortException, which ending the response during a
        // download raises, so that it is not reported as a failed export. Any other error
        // registers an alert instead.
        try
        {
            string sql = "select ID,授课年级,课程代码,课程名称,所属专业代码,所属专业名称,专业方向代码,专业方向名称,课程类型,课程属性,课程性质 from View_coursesettingtable";
            DataSet datalist = new LANBEREX.DORTELOR.DA.TemplateDA().getErrorSource(sql);
            // The export runs only when the view has rows. Otherwise nothing is sent and the page
            // simply renders again.
            if (datalist.Tables[0].Rows.Count > 0 && datalist.Tables[0] != null)
            {
                ExcelHelper.ExportByWeb(datalist.Tables[0], "", "课程设置表未填课程.xls");
            }
        }
        catch (System.Threading.ThreadAbortException) { throw; }
        catch (Exception)
        {
            ClientScript.RegisterStartupScript(GetType(), "exporterror", "alert('导出失败');", true);
        }
    }
}
