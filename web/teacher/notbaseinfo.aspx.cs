/*
 * Runs a list of stored check queries and shows each one's result rows as an HTML table. Each
 * table sits under a line with the check's number, table name and error message. getErrorsqlme
 * supplies the checks, each Sqls text goes through getErrorSource, and all output gathers in one
 * StringBuilder that is finally placed in tableContainer. Header display names and widths are
 * looked up per column, using fixed fallback widths of 150px and 200px. If rendering one check
 * fails, that check is logged and rolled back, so the remaining checks still render.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;
using System.Text;
using System.Data.SqlClient;
using log4net;
using LANBEREX.Common;
public partial class teacher_notbaseinfo : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            // The return value of getUser is not used here.
            getUser();
            getUserValue();
        }
    }
    private void getUserValue()
    {
        StringBuilder sb = new StringBuilder();
        TemplateDA book = new TemplateDA();
        DataSet ds = book.getErrorsqlme();
        for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
        {
            string tableName = ds.Tables[0].Rows[k]["tableName"].ToString();
            string Sqls = ds.Tables[0].Rows[k]["Sqls"].ToString();
            string xh = ds.Tables[0].Rows[k]["isn"].ToString();
            string message = ds.Tables[0].Rows[k]["message"].ToString();

            // Result columns differ from check to check, so the headers are built from whatever
            // columns come back.
            DataSet erro = new TemplateDA().getErrorSource(Sqls);
            sb.Append(xh + " " + tableName + "  错误信息：" + message);
            // start marks the end of the heading line, so a failure below can remove a half-built
            // table while keeping the heading.
            int start = sb.Length;
            try
            {
                sb.Append(" <div class=\"tab-list\"> <table id='datalist'>");
                sb.Append(" <thead><tr>");

                for (int i = 0; i < erro.Tables[0].Columns.Count; i++)
                {
                    if (erro.Tables[0].Columns[i].ColumnName != "角色")
                    {
                        string columnName = erro.Tables[0].Columns[i].ColumnName;
                        string columnMeaning = new LANBEREX.DORTELOR.DA.TemplateDA().gettableTableFieldName(tableName, columnName);
                        string columnTitle = columnName;
                        string columnMean = string.Empty;
                        // Widths here are bare CSS declarations placed into a style attribute. 序号
                        // and 录入人 use the table's settings, 学校代码 and any column with a field
                        // definition get 150px, and every other column gets 200px.
                        if (columnTitle == "序号")
                        {
                            string columnWidth = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("OrderWidth", tableName);
                            if (!string.IsNullOrEmpty(columnWidth))
                            {
                                columnMean = "min-width:" + columnWidth + "px;";
                            }
                        }
                        else
                            if (columnTitle == "学校代码")
                            {
                                columnMean = "min-width:150px;";
                            }
                            else
                                if (columnTitle == "录入人")
                                {
                                    string columnWidth = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("UserWidth", tableName);
                                    if (!string.IsNullOrEmpty(columnWidth))
                                    {
                                        columnMean = "min-width:" + columnWidth + "px;";
                                    }
                                }
                                else
                                {
                                    DataSet res4 = new TemplateDA().getdatasetTableFieldName(tableName, columnTitle);
                                    if (res4 != null && res4.Tables[0].Rows.Count > 0)
                                    {
                                        columnMean = "min-width:150px;";
                                    }
                                }
                        if (!string.IsNullOrEmpty(columnMeaning))
                        {
                            columnTitle = columnMeaning.ToString().Trim();
                        }
                        else
                        {
                            columnTitle = erro.Tables[0].Columns[i].ColumnName.ToString().Trim();
                        }
                        if (string.IsNullOrEmpty(columnMean))
                        {
                            columnMean = "min-width:200px;";
                        }
                        sb.Append("<th style='" + columnMean + "'>" + columnTitle + "</th>");
                    }
                }
                sb.Append("</tr> </thead>");

                for (int i = 0; i < erro.Tables[0].Rows.Count; i++)
                {
                    // Rows alternate, with the hover class on the first row and every second one
                    // after it.
                    if (i % 2 == 0)
                    {
                        sb.Append("<tr class='hover' style=' text-align:center'>");
                    }
                    else
                    {
                        sb.Append("<tr style=' text-align:center'>");
                    }
                    for (int j = 0; j < erro.Tables[0].Columns.Count; j++)
                    {
                        if (erro.Tables[0].Columns[j].ColumnName != "角色")
                        {
                            string conten = erro.Tables[0].Rows[i][j].ToString().Trim();
                            // The limit is the column name's measured length, doubled for tables
                            // with 10 or fewer columns. Content longer than that many characters
                            // is cut and ends with "...".
                            int sh = Utils.GetStringLength(erro.Tables[0].Columns[j].ColumnName); //根据列名取得字节数
                            if (Utils.GetStringLength(conten) > sh) //将取得的数值与实际的内容长度做比较，
                            {

                                if (erro.Tables[0].Columns.Count <= 10) //如果列数不大于10则每次截取为2倍宽
                                {
                                    sh *= 2;
                                }
                                if (sh > conten.Length)
                                {
                                    sh = conten.Length;
                                }
                                else
                                {
                                    conten = conten.Substring(0, sh) + "...";
                                }
                            }
                            sb.Append("<td title='" + HttpUtility.HtmlEncode(erro.Tables[0].Rows[i][j].ToString().Trim()) + "'>" + HttpUtility.HtmlEncode(conten) + "</td>");
                        }
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</table></div><br/><br/>");
            }
            catch (Exception ee)
            { 
                // Resetting to start drops any partial table markup; the error is then logged
                // under the table name, and the loop goes on to the next check.
                sb.Length = start;
                sb.Append("<br/><br/>");
                LogManager.GetLogger(typeof(teacher_notbaseinfo)).Error(tableName, ee);
            
            }
        }
        this.tableContainer.Text = sb.ToString();
    }
    
}
