/*
 * Builds the data-listing page for the table named by the "table" query parameter and the year
 * named by "year". On the first request, Page_Load calls InitData. InitData first hides or
 * relabels the action buttons based on the login name, the school's edit flag, the year, the
 * table's row rules and its review count. It then fetches the rows through GetEditPermissionDA and
 * adds a totals row when a count table comes back. Finally it writes an HTML table with sortable
 * headers and shortened cells into tableContainer, while tableZiduan and the static infoType
 * control header highlighting and the "_Lin" suffix.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANBEREX.DORTELOR.Entity;

using LANBEREX.DORTELOR.BL;
using System.Data;
using LANBEREX.DORTELOR.DA;
using LANBEREX.Common;

public partial class student_Default : BasePage
{
    private string sqlOrderWhere = string.Empty;
    /// <summary>
    /// Set by InitData to the Orderwhere text; when it is non-empty, header links whose column name
    /// it contains are drawn in red.
    /// </summary>
    private string tableZiduan = string.Empty;//数据显示表字段名
    private string truncateTable = string.Empty;//数据清零方法名
    /// <summary>
    /// Static, so one value is shared by every request to this page; "0" makes InitData query the
    /// "_Lin" variant of the table and append "_Lin" to every row id.
    /// </summary>
    private static string infoType = "1";
    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The table is built only on the first request, not on postbacks.
        if (!this.IsPostBack)
        {
            LANBEREX.DORTELOR.DA.GetEditPermissionDA GetEditPermissionDA = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();

            string tablename = Request.Params["table"];
            // Empty sort and filter arguments give the default order and no extra filter.
            InitData("", "", infoType);
        }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="Orderwhere"></param>
    /// <param name="allOr"></param>
    /// <param name="infotype">0 部门信息 1自己信息</param>
    protected void InitData(string Orderwhere, string allOr, string infotype)
    {
        LANBEREX.DORTELOR.Entity.Users u = this.getUser();
        // The radmin account loses the six editing controls first; a later Attributes.Add on
        // "style" replaces the value, so the last rule that touches a button decides whether it
        // shows.
        if (u.LoginName == "radmin")
        {
            sadmin_r.Attributes.Add("style", "display:none;");
            DelAllBtn.Attributes.Add("style", "display:none;");
            Button1.Attributes.Add("style", "display:none;");
            addBtn.Attributes.Add("style", "display:none;");
            DelBtn.Attributes.Add("style", "display:none;");
            EditBtn.Attributes.Add("style", "display:none;");
        }
        // The query string must carry year, because it is trimmed and escaped below without a null
        // check.
        string year = this.Request.Params["year"];
        txtYear.Value = year;
        var currentYear = "2015";
        // Lower-cased so that both "R" and "r" count as read-only in the check below.
        txtEditAble.Value = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getSchoolEditFlag(u.SchoolID).ToLower();

        // The buttons are hidden when the school is read-only or the requested year is not the
        // fixed year literal, except for users whose IsAppoint is true.
        if (txtEditAble.Value == "r" || currentYear.Trim() != year.Trim())
        {
            if (!u.IsAppoint)
            {
                addBtn.Attributes.Add("style", "display:none");
                EditBtn.Attributes.Add("style", "display:none");
                Button1.Attributes.Add("style", "display:none");
                DelBtn.Attributes.Add("style", "display:none");
                DelAllBtn.Attributes.Add("style", "display:none");
            }
        }

        string tablename = this.Request.Params["table"];

        //添加，编辑改名
        switch (tablename)
        {
            case "经费收入学费收入":
                EditBtn.Value = "编辑";
                addBtn.Text = "添加自定义学生类别";
                Button1.Value = "复制已定义学生类别";

                break;
            case "经费支出教学改革及研究":
            case "经费支出师资建设":
                EditBtn.Value = "编辑";
                addBtn.Text = "添加自定义项目名称";
                Button1.Value = "复制添加已定义项目名称";
                break;
            case "奖助学情况":
            case "质量工程":
                EditBtn.Value = "编辑";
                Button1.Value = "复制添加已定义项目子类";
                addBtn.Text = "添加项目自定义类别";
                break;
            case "学生获奖情况":
            case "教学与学生管理文件":
                EditBtn.Value = "编辑";
                addBtn.Text = "添加项目自定义类别";
                Button1.Value = "复制添加已定义项目子类";
                break;
            case "校内专任教师基本情况":
                Button1.Attributes.Add("style", "display:none");
                break;
            case "校内兼课人员基本情况":
                Button1.Attributes.Add("style", "display:none");
                break;
            case "校外兼职教师基本情况":

                Button1.Attributes.Add("style", "display:none");
                break;
            case "校外兼课教师基本情况":

                Button1.Attributes.Add("style", "display:none");
                break;
        }
        //获取
        string cnname = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getSNbyTableName(tablename);
        string ismultirowTable = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getIsMultirowTable(tablename);

        string isuserowtable = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getISRowUserTable(tablename);

        int count = 0;

        // For tables whose flag is "0", the count decides whether the copy and add buttons show.
        // The per-user branch can re-show them with display:block even if an earlier rule hid
        // them, for example for radmin. The other branch hides them instead when the count is
        // positive.
        if (ismultirowTable.Equals("0"))
        {//数据表是多行的
            if (isuserowtable == "1")
            {//需要录入人登录名

                count = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getCountIsEditTableByUser(tablename, this.getUser().UserID.ToString());
                if (count > 0)
                {
                    Button1.Attributes.Add("style", "display:block;float:left;");
                    addBtn.Attributes.Add("style", "display:block;float:left;");
                }
            }
            else
            {
                count = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getCountIsEditTable(tablename);
                if (count > 0)
                {
                    Button1.Attributes.Add("style", "display:none");
                    addBtn.Attributes.Add("style", "display:none");
                }
            }
        }

        //审核状态下隐藏操作按钮
        LANBEREX.DORTELOR.DA.TemplateDA templateDA = new LANBEREX.DORTELOR.DA.TemplateDA();
        int shenheCount = templateDA.GetShenhezhuangtaiByTableName(tablename);
        // This runs after every other visibility rule, so a positive review count hides all seven
        // action controls whatever was set before.
        if (shenheCount > 0)
        {
            Button1.Attributes.Add("style", "display:none");
            addBtn.Attributes.Add("style", "display:none");
            DelBtn.Attributes.Add("style", "display:none");
            EditBtn.Attributes.Add("style", "display:none");
            DelAllBtn.Attributes.Add("style", "display:none");
            btnAll.Attributes.Add("style", "display:none");
            BatchImportBtn.Attributes.Add("style", "display:none");
        }

        //初始化页面信息
        tableNameLable.Text = cnname;
        // The raw table name is handed to the client side for later requests.
        txtTable.Value = tablename;



        //表生成
        var GetEditPermissionDA = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();
        // "1=1" keeps the where clause valid when no keyword is given; the placeholder text is
        // treated as no keyword.
        string Search = "1=1";
        var user = this.getUser();
        //搜索处理
        if (this.txtSeachData.Text.Trim() != "" && this.txtSeachData.Text.Trim() != "请输入关键字")
        {
            // Single quotes in the keyword are doubled so the LIKE pattern stays one string
            // literal.
            Search = selField.SelectedValue + " like  '%" + txtSeachData.Text.Replace("'", "''") + "%' ";
        }

        bool isStatistic = false;//是否有统计行

        string userwhere = string.Empty;

        // The two admin logins pass "admin" instead of a user id when rows are fetched.
        if (user.LoginName == "sadmin" || user.LoginName == "radmin")
        {
            userwhere = "admin";
        }
        else
        {
            userwhere = user.UserID.ToString();
        }

        string TableName = string.Empty;
        if (!string.IsNullOrEmpty(Orderwhere))
        {
            TableName = tablename + "@" + tablename + "." + Orderwhere;
            tableZiduan = Orderwhere;
        }
        else
        {
            TableName = tablename;
        }
        if (infoType == "0")
        {
            TableName += "_Lin";
        }

        DataTable data = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getDataBySchoolAndTableName(user.SchoolID, TableName, userwhere, year, Search);
        TableName = TableName.Replace("_Lin", "").ToString();
        // This evaluates to 0 and is compared with yearSum in the copy loop below.
        int year1 = Convert.ToInt32(1) - 1;

        //去除多余字段
        data.Columns.Remove("学校代码");
        data.Columns.Remove("二级院系");
        data.Columns.Remove("学年");

        // Clone copies only the schema, so newData starts empty with the trimmed columns.
        DataTable newData = data.Clone();

        string allwhere = string.Empty;
        if (user.LoginName == "sadmin" || user.LoginName == "radmin")
        {
            allwhere = " ";
        }
        else
        {
            // Non-admin totals count only the rows this user entered.
            allwhere = " and (录入人='" + user.UserID.ToString() + "')";
        }

        DataTable dtCountTable = GetEditPermissionDA.getTableCount(tablename, " [学年]='" + year.Replace("'", "''") + "' " + allwhere);
        //计数table
        if (dtCountTable != null)
        {
            isStatistic = true;
            DataRow nRow = newData.NewRow();

            for (int c = 0; c < newData.Columns.Count; c++)
            {
                if (dtCountTable.Rows.Count > 0 && dtCountTable.Columns.IndexOf(newData.Columns[c].ColumnName) > -1 && newData.Columns[c].ColumnName.Trim() != "序号")
                {
                    nRow[newData.Columns[c].ColumnName] = dtCountTable.Rows[0][newData.Columns[c].ColumnName].ToString();
                }
            }
            newData.Rows.Add(nRow);
        }

        int yearSum = 0; //第几学年


        int len = 0;
        // len equals the row count, so within the loop k % len is never 0 for k ≥ 1. For example,
        // with 5 rows k runs 0–4 and yearSum stays 0, which equals year1, so every row is copied
        // after any totals row. With no rows, the loop never runs.
        len = data.Rows.Count;//本页没有翻页, 显示全部行

        for (int k = 0; k < data.Rows.Count; k++)
        {
            if (k != 0 && k % len == 0)
            {
                yearSum = yearSum + 1;
            }
            if (yearSum == year1)
            {
                DataRow dr = newData.NewRow();
                for (int j = 0; j < newData.Columns.Count; j++)
                {
                    dr[j] = data.Rows[k][j];
                }
                newData.Rows.Add(dr);
            }
        }




        //显示字段宽度
        DataTable dtWidth = null;
        // dtWidth supplies the per-field minimum widths, matched on TableField and read from
        // TitileWidth in the header loop.
        dtWidth = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableNumField(tablename);
        StringBuilder sbBody = new StringBuilder();
        //列表骨架放于 StringBuilder中
        sbBody.Append("<table id='datalist' class='table1' border='1'" + "style='min-width:100%;' " + "align='center' cellpadding='0' cellspacing='0'>");

        sbBody.Append("<thead>");

        // When present, the value becomes a CSS min-width for the 序号 header; otherwise no width is
        // set.
        string ordercolWidth = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("OrderWidth", tablename);
        if (!string.IsNullOrEmpty(ordercolWidth))
        {
            ordercolWidth = "min-width:" + ordercolWidth + "px;";
        }

        //单击表头时改变排序后台动作进行排序显示
        if (!string.IsNullOrEmpty(tableZiduan))
        {
            // The 序号 header is always first and turns red when the current sort text mentions it.
            if (tableZiduan.Contains("序号"))
            {
                sbBody.Append("<th  align='center' style='background:#e8ce7e;" + ordercolWidth + "'><a style='color:red;' href=\"javascript:showOrder('序号')\">" + "序号" + "</a></th>");
            }
            else
            {
                sbBody.Append("<th  align='center' style='background:#e8ce7e;" + ordercolWidth + "'><a href=\"javascript:showOrder('序号')\">" + "序号" + "</a></th>");
            }
        }
        else
        {
            sbBody.Append("<th  align='center' style='background:#e8ce7e;" + ordercolWidth + "'><a href=\"javascript:showOrder('序号')\">" + "序号" + "</a></th>");
        }

        // This is -1 when the table has no 序号 column, and then the body loop skips no column.
        int xuhaoIndex = newData.Columns.IndexOf("序号");

        int colSum = newData.Columns.Count; //所遍历的列的index

        int count1 = 0;
        for (int h = 0; h < colSum; h++)
        {
            // The headers skip 序号, 角色 and 编号, and the body loop skips the same three, so header
            // and cell counts match.
            if (newData.Columns[h].ColumnName != "序号" && newData.Columns[h].ColumnName != "角色" && newData.Columns[h].ColumnName != "编号")
            {
                string Coldwidth = "";
                for (int od = 0; od < dtWidth.Rows.Count; od++)
                {
                    if (dtWidth.Rows[od]["TableField"].ToString().Trim() == newData.Columns[h].ColumnName.Trim())
                    {

                        Coldwidth = "min-width:" + dtWidth.Rows[od]["TitileWidth"].ToString().Trim() + "px;";
                        break;
                    }
                }

                // count1 counts only the emitted data headers and ends up in hidColumu.
                count1 = count1 + 1;
                string ColsName = newData.Columns[h].ColumnName.ToString();
                // The caption comes from TemplateDA with any "View_" prefix removed, falling back
                // to the raw column name when none is found.
                string GetcolumnTone = new LANBEREX.DORTELOR.DA.TemplateDA().gettableTableFieldName(tablename.Replace("View_", ""), ColsName);
                string colHname = string.Empty;
                if (!string.IsNullOrEmpty(GetcolumnTone))
                {
                    colHname = GetcolumnTone.ToString().Trim();
                }
                else
                {
                    colHname = newData.Columns[h].ColumnName.ToString().Trim();
                }
                // 录入人 takes its width from the "UserWidth" setting, and 审核类型 always gets 60px,
                // overriding any width from dtWidth.
                if (colHname == "录入人")
                {
                    string userColFieldWidth = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("UserWidth", tablename);
                    if (!string.IsNullOrEmpty(userColFieldWidth))
                    {
                        Coldwidth = "min-width:" + userColFieldWidth + "px;";
                    }

                }
                if (colHname == "审核类型")
                {
                    Coldwidth = "min-width:60px;";
                }



                //单击表头时改变排序后台动作进行排序显示
                colHname = colHname.Replace("Yanzheng", "错误提示");
                if (!string.IsNullOrEmpty(tableZiduan))
                {
                    // This is a substring match, so any column whose name appears inside the sort
                    // text is highlighted.
                    if (tableZiduan.Contains(ColsName))
                        sbBody.Append("<th  align='center' style='background:#e8ce7e;" + Coldwidth + "'><a style='color:red;' href=\"javascript:showOrder('" + ColsName + "')\">" + colHname + "</a></th>");
                    else
                        sbBody.Append("<th  align='center' style='background:#e8ce7e;" + Coldwidth + "'><a href=\"javascript:showOrder('" + ColsName + "')\">" + colHname + "</a></th>");
                }
                else
                {
                    sbBody.Append("<th  align='center' style='background:#e8ce7e;" + Coldwidth + "'><a href=\"javascript:showOrder('" + ColsName + "')\">" + colHname + "</a></th>");
                }



            }
        }
        hidColumu.Value = count1.ToString();
        sbBody.Append("</thead>");

        sbBody.Append("<tbody>");

        for (int l = 0; l < newData.Rows.Count; l++)
        {
            string xuhao = string.Empty;//序号
            string shlx = string.Empty;
            // Tables without 序号 or 审核类型 throw here; the exception is swallowed and the missing
            // value stays empty.
            try
            {
                xuhao = newData.Rows[l]["序号"].ToString();
                shlx = newData.Rows[l]["审核类型"].ToString();
            }
            catch (Exception)
            {

            }
            if (infoType == "0")
            {
                xuhao += "_Lin";
            }


            // Both branches read 录入人 outside the try block, so every listed table must have that
            // column; only even rows get the hover class.
            if (l % 2 == 0)
            {
                sbBody.Append("<tr  class='hover' SHLX='" + shlx + "' name='" + newData.Rows[l]["录入人"].ToString() + "'  style='text-align:center;' id='" + xuhao + "' >");//一行的内容
            }
            else
            {
                sbBody.Append("<tr  SHLX='" + shlx + "' style='text-align:center;' id='" + xuhao + "' name='" + newData.Rows[l]["录入人"].ToString() + "'>");
            }
            //union all 判断不允许对序号进行编辑
            if (isStatistic && l != 0)
            {
                sbBody.Append("<td align='center'> " + xuhao + "</td>");
            }
            else if (isStatistic)
            {
                sbBody.Append("<td align='center'> 统计</td>");
            }
            else
            {
                sbBody.Append("<td align='center'> " + (l + 1).ToString() + "</td>");
            }


            for (int i = 0; i < colSum; i++)
            {
                if (xuhaoIndex != i)//不是序号列
                {
                    // A stored "-1" is rendered as an empty cell.
                    if (newData.Rows[l][i].ToString() == "-1")
                    {
                        sbBody.Append("<td align='center'></td>");
                    }
                    else
                    {
                        string warningClass = string.Empty;
                        string cellValue = newData.Rows[l][i].ToString();
                        if (cellValue.Contains("不能为空"))
                        {
                            warningClass = "style=\"background:red;\"";
                        }


                        // The limit starts at the header's measured length and doubles for tables
                        // of at most 10 columns. For example, a header measuring 4 in an 8-column
                        // table gives a limit of 8, so a longer 12-character value shows as its
                        // first 8 characters plus "...". A value with no more characters than the
                        // limit is left whole.
                        int maxLength = Utils.GetStringLength(newData.Columns[i].ColumnName);
                        if (Utils.GetStringLength(cellValue) > maxLength)
                        {
                            if (colSum <= 10)
                            {
                                maxLength = maxLength * 2;
                            }
                            if (maxLength > cellValue.Length)
                                maxLength = cellValue.Length;
                            else
                                cellValue = cellValue.Substring(0, maxLength) + "...";
                        }


                        // This is the number shown in the popup heading; with a totals row at
                        // index 0, l already matches the data row's position.
                        int xuhaoshow = l;
                        if (!isStatistic)
                        {
                            xuhaoshow = l + 1;
                        }
                        if (newData.Columns[i].ColumnName != "角色" && newData.Columns[i].ColumnName != "编号")
                        {
                            // The title and the popup div hold the full HTML-encoded value, and
                            // apostrophes in the title become ‘ so the single-quoted attribute
                            // stays intact. The visible span shows the shortened text.
                            sbBody.Append("<td align='center' title='" + Server.HtmlEncode(newData.Rows[l][i].ToString()).Replace("'", "‘") + "' " + warningClass + "><div>"
                                + "<span onclick=\"return hs.htmlExpand(this, { headingText:'序号为【" + xuhaoshow + "】的 " + newData.Columns[i].ColumnName + " 值为：'})\" style=\"cursor:pointer\">"
                                + Server.HtmlEncode(cellValue)
                                + "</span>"
                                + "<div  class='highslide-maincontent'>" + Server.HtmlEncode(newData.Rows[l][i].ToString()) + "</div> </div></td>");
                        }

                    }
                }
            }

            sbBody.Append("</tr>");


        }
        sbBody.Append("</tbody>");
        sbBody.Append("</table>");

        // The finished table replaces the container's content in a single assignment.
        tableContainer.InnerHtml = sbBody.ToString();


    }
}
