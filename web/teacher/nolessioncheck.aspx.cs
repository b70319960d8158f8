/*
 * Lists courses from View_nolessioncheck whose xnzy, xnjk, xwjz and xwjk values are all 0.
 * Page_Load builds an HTML table string in htmlvalue for the markup to render and hides the zwsj
 * element when there is output. The export button runs the same query again and sends the first
 * table as an Excel file.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Text;
using LANBEREX.Common;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.BL;
public partial class teacher_nolessioncheck : System.Web.UI.Page
{
    protected DataSet datalist =new DataSet();
    private const string NoLessionCheckSql = "select ID,课程代码,课程名称,所属专业代码,所属专业名称,专业方向代码,专业方向名称,课程类型,课程属性,课程性质 from View_nolessioncheck where xnzy=0 and xnjk=0 and xwjz=0 and xwjk=0";
    protected string htmlvalue = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        { 
            #region
            StringBuilder str = new StringBuilder();
            string strsql = NoLessionCheckSql;
            // getErrorSource is called before the try block, so an error it throws is not caught
            // here.
            DataSet ds = new LANBEREX.DORTELOR.DA.TemplateDA().getErrorSource(strsql);
            try
            {
                datalist = ds;
                if (ds.Tables[0].Rows.Count > 0)//搜索到数据
                {
                    #region
                    str.Append(" <div class=\"tab-list\"> <table id='datalist'>");
                    str.Append(" <thead><tr>");       //添加起始标记<thead>
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        string Colums = ds.Tables[0].Columns[i].ColumnName;
                        str.Append("<th>" + Server.HtmlEncode(Colums) + "</th>"); //参考代码对应的输出控制
                    }
                    str.Append("</tr> </thead>");//添加结束标签</thead>
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Even-indexed rows (0, 2, 4 and so on) get the hover class.
                        if (i % 2 == 0)
                        {
                            str.Append("<tr class='hover' style=' text-align:center'>");
                        }
                        else
                        {
                            str.Append("<tr style=' text-align:center'>");
                        }
                        for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
                        {
                            // None of the columns in this query is named 角色, so every cell is
                            // written.
                            if (ds.Tables[0].Columns[j].ColumnName != "角色")
                            {
                                string cols = ds.Tables[0].Rows[i][j].ToString().Trim();
                                // The cell limit starts at the header's GetStringLength. It is
                                // doubled when the table has 10 or fewer columns, which holds for
                                // this 10-column query. If the limit is not below the cell's
                                // character count, the cell stays whole; otherwise the cell is cut
                                // to that many characters plus "...". For example, a limit of 8
                                // and a 12-character cell give 8 characters and "...".
                                int lehs = LANBEREX.Common.Utils.GetStringLength(ds.Tables[0].Columns[j].ColumnName);
                                if (LANBEREX.Common.Utils.GetStringLength(cols) > lehs)
                                {
                                    if (ds.Tables[0].Columns.Count <= 10)
                                    { lehs = lehs * 2; }
                                    if (lehs > cols.Length)
                                    {
                                        lehs = cols.Length;
                                    }
                                    else
                                    {
                                        cols = cols.Substring(0, lehs) + "...";
                                    }
                                }
                                // The title holds the full untrimmed text, and both the title and
                                // the cell text are HTML-encoded.
                                str.Append("<td title=\"" + Server.HtmlEncode(ds.Tables[0].Rows[i][j].ToString().Trim()) + "\">" + Server.HtmlEncode(cols) + "</td>");//对应数据绑定
                            }
                        }
                        str.Append("</tr>");
                    }
                    str.Append("</table></div><br/><br/>"); //添加字符串，输出 
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any partial HTML is discarded, so htmlvalue is empty and zwsj stays visible.
                str.Length = 0;
                ClientScript.RegisterStartupScript(GetType(), "loaderror", "alert('数据加载失败');", true);
            }
            htmlvalue = str.ToString();
            if (!string.IsNullOrEmpty(htmlvalue))
            { zwsj.Attributes.Add("style", "display:none;"); }//隐藏无数据
            #endregion
        }
    }
    
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        try
        {
            // The query runs again because datalist is a new empty DataSet on each request.
            datalist = new LANBEREX.DORTELOR.DA.TemplateDA().getErrorSource(NoLessionCheckSql);
            // When there are no rows, nothing is exported and no message is shown.
            if (datalist.Tables.Count > 0 && datalist.Tables[0].Rows.Count > 0)
            {
                ExcelHelper.ExportByWeb(datalist.Tables[0], "", "授课信息表未开课程.xls");
            }
        }
        catch (Exception)
        { throw; }
    }
}
