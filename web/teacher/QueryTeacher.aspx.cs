/*
 * Finds a user by full user name or by name, then renders every table that user has filled as
 * read-only HTML in tableContainer. The lookup value comes either from Session["tianbaochaxun"] on
 * first load, where it is used once and then cleared, or from the search box when the button is
 * clicked. Both paths take the first matching row's UserID and pass it to getUserValue.
 * getUserValue builds, for each table, a title line, a header row with display names and minimum
 * widths, and body rows with striped styling and shortened cell text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;
using System.Data;
using LANBEREX.Common;

public partial class teacher_QueryTeacher : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
           Users user = this.getUser();
           if (Session["tianbaochaxun"] != null)
           {
               // The session value is used only once: it is cleared below whether or not a user
               // was found, so a refresh shows no tables.
               string wanzhengyonghuming = Session["tianbaochaxun"].ToString();

               DataSet data = new LANBEREX.DORTELOR.BL.UserBL().SearchUser(wanzhengyonghuming);
               // When the search returns several rows, only the first matching user is shown.
               if (data.Tables[0].Rows.Count > 0 && data != null)
               {
                   this.getUserValue(data.Tables[0].Rows[0]["UserID"].ToString());
               }
               Session["tianbaochaxun"] = null;
           }
        }
    }
    protected void SeachUserBtn_Click(object sender, EventArgs e)
    {
        string wanzhengyonghuming = txtSeachUserName.Value.Trim();
        // Empty input, the literal admin and the fixed text 完整用户名/姓名 are all rejected before any
        // search.
        if (wanzhengyonghuming != "" && wanzhengyonghuming != "admin" && wanzhengyonghuming != "完整用户名/姓名")
        {
            DataSet data = new LANBEREX.DORTELOR.BL.UserBL().SearchUser(wanzhengyonghuming);
            if (data.Tables[0].Rows.Count > 0 && data != null)
            {
                this.getUserValue(data.Tables[0].Rows[0]["UserID"].ToString());                
            }
            else
            {
                alert("没有找到相关信息!");
            }
        }
        else
        {
            alert("搜索字符不能是空或者管理员!");
        }
    }

    /// <summary>
    /// UserID must parse as an integer, because Convert.ToInt32 throws otherwise.
    /// </summary>
    private void getUserValue(string UserID)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<br/>");
        UserBL userBL = new UserBL();
        List<UserTable> table = userBL.SearchUserData(Convert.ToInt32(UserID));
        for (int k = 0; k < table.Count; k++)
        {
            sb.Append("<div class=\"fill-theme\">" + table[k].TableName + "  (角色:" + table[k].RoleName + ")</div>");
            #region MyRegion
            string tableName1 = string.Empty;
            // The table name is expected as two space-separated parts; for example, "A B" gives
            // "B". Any other count leaves tableName1 empty, so the per-table lookups below get an
            // empty name.
            string[] table1 = table[k].TableName.Split(' ');
            if (table1.Length == 2)
            {
                tableName1 = table1[1].ToString();
            }
            #endregion
            sb.Append(" <div class=\"tab-list fillb\">");
            sb.Append("<table id='datalist'><thead>");
           
            sb.Append("<tr>");
            #region 如果为校内专任教师 则将 EXCEL必填片区删除
            // Columns.Remove throws when the column is absent; the empty catch lets the table
            // render anyway.
            try { 

                  if (tableName1 == "校内专任教师基本情况")
                  {
                      table[k].Data.Columns.Remove("有无高校教师资格证"); 
                  }
            }
            catch (Exception ex)
            {
            
            }
            #endregion
            for (int i = 0; i < table[k].Data.Columns.Count; i++)
            {
                // The 角色 column is skipped in both the header and the body, so cells stay aligned
                // with their headers.
                if (table[k].Data.Columns[i].ColumnName != "角色")
                {
                    string columnName = table[k].Data.Columns[i].ColumnName;
                    string columnMeaning = new LANBEREX.DORTELOR.DA.TemplateDA().gettableTableFieldName(tableName1, columnName);
                    string columnTitle = columnName;
                    string columnMean = string.Empty;
                    // Width rules: 序号 and 录入人 take the table's OrderWidth or UserWidth setting,
                    // 学校代码 is fixed at 70px, and other columns use TitileWidth from the field
                    // definition. Any column still without a width gets 80px below.
                    if (columnTitle == "序号")
                    {
                        string columnWidth = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("OrderWidth", tableName1);
                        if (!string.IsNullOrEmpty(columnWidth))
                        {
                            columnMean = "style='min-width:" + columnWidth + "px;'";
                        }
                    }
                    else
                        if (columnTitle == "学校代码")
                        {
                            columnMean = "style='min-width:70px;'";
                        }
                        else
                            if (columnTitle == "录入人")
                            {
                                string columnWidth = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("UserWidth", tableName1);
                                if (!string.IsNullOrEmpty(columnWidth))
                                {
                                    columnMean = "style='min-width:" + columnWidth + "px;'";
                                }
                            }
                            else
                            {
                                DataSet res4 = new TemplateDA().getdatasetTableFieldName(tableName1, columnTitle);
                                if (res4 != null && res4.Tables[0].Rows.Count > 0)
                                {
                                    columnMean = "style='min-width:" + res4.Tables[0].Rows[0]["TitileWidth"].ToString() + "px;'";
                                }
                            }
                    // The header shows the field's configured display name when one exists, or
                    // else the raw column name.
                    if (!string.IsNullOrEmpty(columnMeaning))
                    {
                        columnTitle = columnMeaning.ToString().Trim();
                    }
                    else
                    {
                        columnTitle = table[k].Data.Columns[i].ColumnName.ToString().Trim();
                    }
                    if (string.IsNullOrEmpty(columnMean))// 如果列没有设置样式，则设置其默认样式为最小列长是80
                    {
                        columnMean = "style='min-width:80px;'";
                    }
                    sb.Append("<th " + columnMean + ">" + columnTitle + "</th>");

                }
            }
            sb.Append("</tr>");
            sb.Append("</thead>");
            sb.Append("<tbody>");

            for (int i = 0; i < table[k].Data.Rows.Count; i++)
            {
                // Even-index rows, starting with the first, get the hover class that stripes the
                // table.
                if (i % 2 == 0)
                {
                    sb.Append("<tr class='hover' style=' text-align:center'>");
                }
                else
                {
                    sb.Append("<tr style=' text-align:center'>");
                }
                for (int j = 0; j < table[k].Data.Columns.Count; j++)
                {
                    if (table[k].Data.Columns[j].ColumnName != "角色")
                    {
                        string conten = table[k].Data.Rows[i][j].ToString().Trim();
                        // The limit sh starts as the measured length of the column name, and
                        // content is cut only when it measures longer. Tables with 10 or fewer
                        // columns double the limit. For example, a limit of 4 in a 6-column table
                        // becomes 8; content of 12 characters is then cut to its first 8 plus
                        // "...", while content of 6 characters is kept whole.
                        int sh = Utils.GetStringLength(table[k].Data.Columns[j].ColumnName); //根据列名取得字节数
                        if (Utils.GetStringLength(conten) > sh) //将取得的数值与实际的内容长度做比较，
                        {

                            if (table[k].Data.Columns.Count <= 10) //如果列数不大于10则每次截取为2倍宽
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
                        // The full trimmed value goes into the title attribute so the shortened
                        // text can be read in full on hover; both values are HTML-encoded.
                        sb.Append("<td title='" + HttpUtility.HtmlEncode(table[k].Data.Rows[i][j].ToString().Trim()) + "'>" + HttpUtility.HtmlEncode(conten) + "</td>");
                    }
                }
                sb.Append("</tr>");
            }
            sb.Append("</tbody>");
            sb.Append("</table>");
            sb.Append("</div>");
        }
        // If the user has no tables, only the leading line break is shown.
        this.tableContainer.Text = sb.ToString();
    }
}
