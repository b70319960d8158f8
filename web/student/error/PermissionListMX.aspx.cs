/*
 * Lists the records of one data-collection table, chosen by the "table" and "year" query
 * parameters, as a paged and sortable HTML grid, and exports that table to Excel. On the first
 * request Page_Load copies the parameters into hidden fields and calls InitData. Each postback
 * handler (paging, sort, page size, show all, search, bulk delete) first updates litCurrPage or
 * the sort hidden fields Hid_name and Hid_Paixu, then calls InitData again to rebuild the grid.
 * InitData stores the finished markup in divvalue. When infoType is "0", the suffix "_Lin" is
 * added to table names and row ids, so queries, rendered ids and DelData all address the "_Lin"
 * variant of the table. btnAll0_Click exports the data as an .xls file, and Button2_Click sends
 * blank sheet templates as a zip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI;
using LANBEREX.Common;
using LANBEREX.DORTELOR.DA;
using ExcelHelp;
using LANBEREX.DORTELOR.BL;
using System.IO;

public partial class student_error_PermissionListMX : BasePage
{

    /// <summary>
    /// InitData and btnAll0_Click read this field, not InitData's infotype parameter, to decide
    /// whether "_Lin" is appended to table names and row ids.
    /// </summary>
    private string infoType = "0";
    /// <summary>
    /// 排序用的整句子查询语句
    /// </summary>
    private string sqlOrderWhere = string.Empty;

    /// <summary>
    /// 点击排列字段的名称
    /// </summary>
    private string tableZiduan = string.Empty;
    /// <summary>
    /// Set by ReadExceldata from the 表单名称 column of the sheet-definition row it reads.
    /// </summary>
    private string truncateTable = string.Empty;

    /// <summary>
    /// These protected fields are readable from the page markup. InitData sets biaomingcheng,
    /// htmltable and htmlyear from the query string on every render.
    /// </summary>
    protected string biaomingcheng = string.Empty;
    /// <summary>
    /// Holds the complete HTML table built by InitData. It stays empty until InitData runs.
    /// </summary>
    protected string divvalue = string.Empty;

    /// <summary>
    /// 选中年份
    /// </summary>
    protected string htmlyear = string.Empty;
    /// <summary>
    /// Same value as biaomingcheng: the raw "table" query parameter.
    /// </summary>
    protected string htmltable = string.Empty;
    /// <summary>
    /// InitData sets this to "no" only for the fixed list of tables rendered at 100% width.
    /// Otherwise it keeps its empty initial value.
    /// </summary>
    protected string iscopytalbe = "";

    /// <summary>
    /// Builds the grid only on the first GET. On postbacks the event handlers call InitData
    /// themselves, because divvalue is a plain field and is not kept between requests.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            LANBEREX.DORTELOR.DA.GetEditPermissionDA userTable = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();//根据角色判断是否加载了用户字段
            string year = Request.Params["table"];

            // The local named year actually holds the "table" parameter, so hidtable receives the
            // table name.
            hidtable.Value = year;

            hidyear.Value = Request.Params["year"];
            // The first render has no sort column and uses paged mode (allOr empty).
            InitData("", "", infoType);

        }
    }

    /// <summary>
    /// Fetches every row for the user's school, the table and the year, removes three scope
    /// columns, and optionally puts a summary row first. It then copies only the rows of the
    /// current page (from litCurrPage) into newDt and turns newDt into HTML. Orderwhere is "column
    /// direction", as built by the handlers from Hid_name and Hid_Paixu. A non-empty allOr puts
    /// every row on a single page.
    /// </summary>
    protected void InitData(string Orderwhere, string allOr, string infotype)
    {



        LANBEREX.DORTELOR.Entity.Users user = this.getUser();



        // The year may be null when the parameter is absent. The count query below turns null into
        // an empty string before quoting it.
        string year = Request.Params["year"];
        htmlyear = year;






        txtYear.Value = year;
        LANBEREX.DORTELOR.Entity.CurrentSchool curYearMess = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL().Get_CurrentInfo();
        // int.Parse throws if currentYear is not an integer string, which aborts the whole render.
        int currentYear = int.Parse(curYearMess.currentYear);


        LANBEREX.DORTELOR.DA.GetEditPermissionDA myTable = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();
        // Lower-cased so the stored edit flag can be compared case-insensitively.
        txtEditAble.Value = myTable.getSchoolEditFlag(user.SchoolID).ToLower();


        string table = Request.Params["table"];
        biaomingcheng = table;
        htmltable = table;

        string sheetName = myTable.getSNbyTableName2(table);

        #region 判断表中的记录是多行还是单行 分类表 B表等
        string isMultirowTable = myTable.getIsMultirowTable(table);//判断表中的记录是分类表 B表
        string isRowUserTalbe = myTable.getISRowUserTable(table);//是否行级管理
        #endregion




        #region  获取下达任务表的数据资源范围

        // Used in the header loop to map column names to their display titles.
        LANBEREX.DORTELOR.DA.TemplateDA tableFieldDA = new LANBEREX.DORTELOR.DA.TemplateDA();
        #endregion

        txtTable.Value = table;

        LANBEREX.DORTELOR.DA.GetEditPermissionDA editPermissionDA = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();

        DataTable dt;
        // A neutral filter, so the data query is not narrowed beyond the school, user and year it
        // is given.
        string sWhere = "1=1";
        bool isUserField = false;

        string adminOrUser = string.Empty;

        // The two login names sadmin and radmin get the "admin" scope, which covers all entries.
        // Every other user is scoped by their UserID. The same test is repeated for the count
        // filter below.
        if (user.LoginName == "sadmin" || user.LoginName == "radmin")
        {
            adminOrUser = "admin";

        }
        else
        {
            adminOrUser = user.UserID.ToString();
        }

        string sqlwhere = string.Empty;
        if (!string.IsNullOrEmpty(Orderwhere) && IsSafeOrder(Orderwhere))
        {
            sqlwhere = table + "@" + table + "." + Orderwhere;
            tableZiduan = Orderwhere;
        }
        else
        {
            sqlwhere = table;
        }


        if (infoType == "0")
        {
            sqlwhere = sqlwhere + "_Lin";
        }

        dt = editPermissionDA.getDataBySchoolAndTableName(user.SchoolID, sqlwhere, adminOrUser, year, sWhere);
        // Removes every "_Lin" occurrence, giving back the string as it was before the suffix was
        // added.
        sqlwhere = sqlwhere.Replace("_Lin", "").ToString();

        // litCurrPage is 1-based and currPage is 0-based. Convert.ToInt32 throws if the literal is
        // not numeric.
        int currPage = Convert.ToInt32(litCurrPage.Text) - 1;

        // DataColumnCollection.Remove throws ArgumentException if a column is missing, so the
        // query result must contain all three scope columns.
        dt.Columns.Remove("学校代码");
        dt.Columns.Remove("二级院系");
        dt.Columns.Remove("学年");




        // Clone copies the schema without rows. This keeps newDt's column order identical to dt,
        // which the index-based row copy below depends on.
        DataTable newDt = dt.Clone();

        string adminOrUserID = string.Empty;//用户的身份


        if (user.LoginName == "sadmin" || user.LoginName == "radmin")
        {
            adminOrUserID = " ";//管理用户
        }
        else
        {
            // Non-admin users only count rows they entered themselves.
            adminOrUserID = " and (录入人='" + user.UserID.ToString() + "')";
        }


        //获取统计表数据
        DataTable dtFieldtTalbe = editPermissionDA.getTableCount(table, " [学年]='" + (year ?? string.Empty).Replace("'", "''") + "' " + adminOrUserID);

        // A non-null count table adds a summary row at position 0 and sets isUserField. That flag
        // later labels row 0 "统计" and changes how later rows are numbered. Only columns present in
        // both tables are copied, and 序号 is skipped. If the count table has no rows, an empty
        // summary row is still added.
        if (dtFieldtTalbe != null)
        {
            isUserField = true;
            DataRow newRow = newDt.NewRow();
            for (int j = 0; j < newDt.Columns.Count; j++)
            {
                if (dtFieldtTalbe.Rows.Count > 0)
                    if (dtFieldtTalbe.Columns.IndexOf(newDt.Columns[j].ColumnName) > -1 && newDt.Columns[j].ColumnName.Trim() != "序号")//进一步判断服务器上的数据可能数据字段少于原数据 这时候应该中断循环数据不能赋值到DataTable-Row


                        newRow[newDt.Columns[j].ColumnName] = dtFieldtTalbe.Rows[0][newDt.Columns[j].ColumnName].ToString();
            }
            newDt.Rows.Add(newRow);
        }

        // i ends as the page index of the last row, so i + 1 is the total page count.
        int i = 0;//用来标记当前页码变化
        int pageSize = 0;//每页显示的记录
        if (!string.IsNullOrEmpty(allOr))//加载全部记录
        {
            // In show-all mode the page size equals the row count. With zero rows the slicing loop
            // never runs, so the modulo by a zero page size is never evaluated.
            pageSize = dt.Rows.Count;
        }
        else if (!string.IsNullOrEmpty(txtPageSize.Text))
        {
            // int.Parse throws on non-numeric text in the page-size box.
            pageSize = int.Parse(txtPageSize.Text);
        }
        else
        {
            // Falls back to the configured default and writes it back, so the box shows the size
            // in use.
            pageSize = int.Parse(Utils.getConfigValue("pageSize"));
            txtPageSize.Text = pageSize.ToString();
        }


        // On a stored screen resolution below 700, paged mode is forced to 15 rows. txtPageSize
        // still shows the old value.
        if (string.IsNullOrEmpty(allOr) && this.Session["Resolution"] != null && this.Session["Resolution"].ToString() != "" && int.Parse(this.Session["Resolution"].ToString()) < 700)
        {
            pageSize = 15;
        }

        // Assigns each row a page number: i increments each time ij reaches a non-zero multiple of
        // pageSize. Example: 25 rows with pageSize 10 put rows 0-9 on page 0, 10-19 on page 1 and
        // 20-24 on page 2, so i ends at 2 and endPage shows 3.
        for (int ij = 0; ij < dt.Rows.Count; ij++)
        {
            if (ij != 0)
            {
                if (ij % pageSize == 0)
                {
                    i++;

                }
            }

            if (i == currPage)
            {

                DataRow newRow = newDt.NewRow();
                for (int j = 0; j < newDt.Columns.Count; j++)
                {

                    // Copies by column position, which is valid because newDt was cloned from dt.
                    newRow[j] = dt.Rows[ij][j];


                }

                newDt.Rows.Add(newRow);

            }
        }


        // All four navigation buttons are shown first, then hidden at the ends. With zero rows i
        // stays 0, so endPage is "1" and all four are hidden. A page number beyond the last page
        // (via btnGoPage) shows no rows and keeps every button visible.
        btnPerPage.Visible = true;
        btnNextPage.Visible = true;
        btnFirstPage.Visible = true;
        btnLastPage.Visible = true;
        endPage.Text = (i + 1).ToString();
        if (currPage == 0)
        {
            btnFirstPage.Visible = false;
            btnPerPage.Visible = false;
        }
        if (currPage == i)
        {
            btnNextPage.Visible = false;
            btnLastPage.Visible = false;
        }



        //用来判断表格的字段的类型(用于判定显示表格的格式)
        DataTable tableFieldType = null;
        // Rows of this table pair a TableField name with a TitileWidth. They set each header's
        // minimum width.
        tableFieldType = editPermissionDA.getTableNumField(table);

        StringBuilder htmlContainer = new StringBuilder();
        string headHtml = string.Empty;


        // The listed tables get a grid at 100% minimum width and mark iscopytalbe "no". Every
        // other table gets a fixed 3800px minimum width.
        switch (table)
        {
            case "馆藏图书资料":
            case "管理信息系统":
            case "信息化工作机构与人员":
            case "固定资产":
            case "校内实践基地明细":
            case "校外实习实训基地明细":
            case "职业技能鉴定机构":
            case "经费收入学费收入":
            case "经费收入财政经常性补助收入":
            case "经费收入中央地方财政专项投入":
            case "经费收入基本信息":
            case "学校总收入中其他情况":
            case "经费支出教学改革及研究":
            case "经费支出师资建设":
            case "经费支出其他":
            case "专业群建设现状":
            case "教学与学生管理文件":
            case "奖助学情况":
            case "重大制度创新":
            case "社会捐赠情况":
            case "应届毕业生主要就业单位与联系人":
            case "质量工程":
            case "学生获奖情况":
            case "学校获奖情况":
            case "学生社团红十字会获奖情况":
            case "学生社团":
            case "辍学学生明细":
            case "当年专业变动情况":
            case "在校学生的地区与户口所在地及民族等情况":
            case "复转军人及退役士兵情况":



                iscopytalbe = "no";
                htmlContainer.Append("<table id='datalist' class='table1' border='1'style='min-width:100%;' align='center' cellpadding='0' cellspacing='0'>");
                break;



            default:

                htmlContainer.Append("<table id='datalist' class='table1' border='1'style='min-width:3800px;' align='center' cellpadding='0' cellspacing='0'>");
                break;


        }




        htmlContainer.Append("<thead>");


        // An empty OrderWidth leaves the 序号 header without a width style.
        string tableOrderWidth = myTable.getTableWidthbyTableName("OrderWidth", table);
        if (!string.IsNullOrEmpty(tableOrderWidth))
        {
            tableOrderWidth = "min-width:" + tableOrderWidth + "px;";
        }
        // The sorted header is drawn red. Contains is a substring test, so a tableZiduan of "序号
        // desc" still matches.
        if (!string.IsNullOrEmpty(tableZiduan))//表头颜色变化
        {
            if (tableZiduan.Contains("序号"))
            {
                htmlContainer.Append("<th  align='center' style='" + tableOrderWidth + "'><a style='color:red;' href=\"javascript:showOrder('序号')\">序号</a></th>");
            }
            else
            {
                htmlContainer.Append("<th  align='center' style='" + tableOrderWidth + "'><a href=\"javascript:showOrder('序号')\">序号</a></th>");
            }
        }
        else
        {
            htmlContainer.Append("<th  align='center' style='" + tableOrderWidth + "'><a href=\"javascript:showOrder('序号')\">序号</a></th>");
        }

        // Position of 序号 in newDt, or -1 when absent. The cell loop skips that position because
        // the first cell is written separately.
        int indexID = newDt.Columns.IndexOf("序号");
        int dtColumuCount = newDt.Columns.Count;
        // Counts the header columns other than 序号, 角色 and 编号. The total is stored in hidColumu.
        int hidColumuCount = 0;//用于下载和上传

        for (int a = 0; a < dtColumuCount; a++)
        {
            if (newDt.Columns[a].ColumnName != "序号" && newDt.Columns[a].ColumnName != "角色" && newDt.Columns[a].ColumnName != "编号")
            {
                string tableFieldWidth = "";

                // Linear search. The first trimmed name match supplies the width, and no match
                // leaves the width empty.
                for (int tt = 0; tt < tableFieldType.Rows.Count; tt++)
                {
                    if (tableFieldType.Rows[tt]["TableField"].ToString().Trim() == newDt.Columns[a].ColumnName.Trim())
                    {
                        tableFieldWidth = "min-width:" + tableFieldType.Rows[tt]["TitileWidth"].ToString().Trim() + "px;";
                        break;
                    }


                }

                hidColumuCount = hidColumuCount + 1;
                string zd = newDt.Columns[a].ColumnName.ToString();


                // Looks up the display title under the table name with any "View_" removed. If no
                // title is found, the column name is shown as it is.
                string Headername = tableFieldDA.gettableTableFieldName(table.Replace("View_", ""), zd);
                string HeadnamePublic = string.Empty;
                if (!string.IsNullOrEmpty(Headername))
                {
                    HeadnamePublic = Headername.ToString().Trim();
                }
                else
                {
                    HeadnamePublic = newDt.Columns[a].ColumnName.ToString().Trim();
                }


                // The 录入人 width comes from the table's UserWidth setting and replaces any
                // TitileWidth. Both audit columns are fixed at 60px.
                if (HeadnamePublic == "录入人")
                {
                    string user26Width = myTable.getTableWidthbyTableName("UserWidth", table);
                    if (!string.IsNullOrEmpty(user26Width))
                    {
                        tableFieldWidth = "min-width:" + user26Width + "px;";
                    }

                }
                if (HeadnamePublic == "审核类型" || HeadnamePublic == "审核状态")
                {
                    tableFieldWidth = "min-width:60px;";
                }

                // Replaces the internal "Yanzheng" label with 错误提示 and removes required-field
                // asterisks from the title.
                HeadnamePublic = HeadnamePublic.Replace("Yanzheng", "错误提示");
                HeadnamePublic = HeadnamePublic.Replace("*", "");
                if (!string.IsNullOrEmpty(tableZiduan))
                {
                    // Same substring highlighting as the 序号 header, so a column whose name appears
                    // anywhere in the sort text is drawn red.
                    if (tableZiduan.Contains(zd))
                    {
                        htmlContainer.Append("<th  align='center' style='" + tableFieldWidth + "'><a style='color:red;' href=\"javascript:showOrder('" + zd + "')\">" + HeadnamePublic + "</a></th>");
                    }
                    else
                    {
                        htmlContainer.Append("<th  align='center' style='" + tableFieldWidth + "'><a href=\"javascript:showOrder('" + zd + "')\">" + HeadnamePublic + "</a></th>");

                    }

                }
                else
                {
                    htmlContainer.Append("<th  align='center' style='" + tableFieldWidth + "'><a href=\"javascript:showOrder('" + zd + "')\">" + HeadnamePublic + "</a></th>");
                }

            }



        }
        // The header for the 查看/编辑/删除 action cell that each row gets after its last column.
        htmlContainer.Append("<th  align='center' style='width:140px;'>编辑</th>");



        hidColumu.Value = hidColumuCount.ToString();
        htmlContainer.Append("</thead>");
        htmlContainer.Append("<tbody>");
        // newDt holds only the summary row (if any) plus the current page's rows.
        for (int ia = 0; ia < newDt.Rows.Count; ia++)
        {




            string editID = string.Empty;
            string editUseDataID = string.Empty;

            // If 序号 or 审核类型 is missing, the exception is swallowed and the values read so far are
            // kept. Reading 录入人 below is outside this guard.
            try
            {
                editID = newDt.Rows[ia]["序号"].ToString();
                editUseDataID = newDt.Rows[ia]["审核类型"].ToString();
            }
            catch (Exception ex)
            {

            }
            // The row id carries "_Lin", which DelData later strips to choose the "_Lin" table.
            if (infoType == "0")
            {
                editID = editID + "_Lin";
            }
            //隔行换色
            if (ia % 2 == 0)
            {
                // Even rows get the 'hover' class for alternating colours. SHLX carries the audit
                // type and name carries 录入人 for use in client script.
                htmlContainer.Append("<tr  class='hover' SHLX='" + editUseDataID + "' " + "name='" + newDt.Rows[ia]["录入人"].ToString() + "'  style='text-align:center;' " + "id='" + editID + "' >");
            }
            else
            {
                htmlContainer.Append("<tr  SHLX='" + editUseDataID + "' style='text-align:center;' " + "id='" + editID + "' name='" + newDt.Rows[ia]["录入人"].ToString() + "'>");
            }


            // Numbering: the summary row shows "统计". When a summary row exists, the other rows
            // show their 序号 value without the suffix. Without one, rows are numbered 1, 2, 3…
            if (isUserField && ia != 0)
            {
                htmlContainer.Append("<td align='center'> " + editID.Replace("_Lin", "") + "</td>");
            }
            else if (isUserField)
            {
                htmlContainer.Append("<td align='center'> " + "统计" + "</td>");
            }
            else
            {
                htmlContainer.Append("<td align='center'> " + (ia + 1).ToString() + "</td>");

            }

            // Data cells follow in column order, skipping 序号 by its position.
            for (int j = 0; j < dtColumuCount; j++)
            {
                if (indexID != j)
                {
                    // A "-1" value is shown as an empty cell.
                    if ("-1".Equals(newDt.Rows[ia][j].ToString()))
                    {
                        htmlContainer.Append("<td align='center'></td>");
                    }
                    else
                    {

                        string warningstyle = string.Empty;
                        string tddata = newDt.Rows[ia][j].ToString();

                        // A value containing the required-field message 不能为空 is given a red
                        // background.
                        if (tddata.Contains("不能为空"))//警告提示
                        {
                            warningstyle = "style=\"background:red;\"";
                        }

                        // Truncation: the limit is Utils.GetStringLength of the column name,
                        // doubled when the table has 10 or fewer columns. Example: a limit of 4
                        // becomes 8, and a 20-character value is cut to its first 8 characters
                        // plus "...". If the limit is at least the value's length, the value is
                        // not cut.
                        int tbIndex = Utils.GetStringLength(newDt.Columns[j].ColumnName);

                        if (Utils.GetStringLength(tddata) > tbIndex)
                        {

                            if (dtColumuCount <= 10)
                            {
                                tbIndex = tbIndex * 2;
                            }
                            if (tbIndex > tddata.Length)
                            {
                                tbIndex = tddata.Length;
                            }
                            else
                            {
                                tddata = tddata.Substring(0, tbIndex) + "...";
                            }
                        }

                        // The number shown in the popup heading. With a summary row, ia already
                        // matches the displayed order because the summary row is at index 0.
                        int order = ia;
                        if (!isUserField)
                        {
                            order = ia + 1;
                        }


                        // 角色 and 编号 get no cell, matching their omission from the header.
                        if (newDt.Columns[j].ColumnName != "角色" && newDt.Columns[j].ColumnName != "编号")
                        {
                            // The title tooltip holds the full value, with ' replaced by ‘ and
                            // then HTML-encoded. Clicking the truncated text opens hs.htmlExpand,
                            // which shows the full value from the hidden highslide-maincontent
                            // div.
                            htmlContainer.Append("<td align='center' title='" + System.Web.HttpUtility.HtmlEncode(newDt.Rows[ia][j].ToString().Replace("'", "‘")) + "' " + warningstyle + "><div><span onclick=\"return hs.htmlExpand(this, { headingText:'序号为【" + order + "】的 " + newDt.Columns[j].ColumnName + " 值为：'})\" style=\"cursor:pointer\">" + System.Web.HttpUtility.HtmlEncode(tddata) + "</span><div  class='highslide-maincontent'>" + System.Web.HttpUtility.HtmlEncode(newDt.Rows[ia][j].ToString()) + "</div> </div></td>");
                        }


                        // The action cell is appended while handling the last column. So it
                        // appears only when that column is not 序号 and its value is not "-1".
                        if (j == dtColumuCount - 1)//添加修改删除
                        {
                            if (!string.IsNullOrEmpty(editID))
                            {

                                // Year and table are attribute-encoded. editID keeps any "_Lin"
                                // suffix, and url names this page as the return target.
                                string other = "../DA_InfoCollect.aspx?year=" + System.Web.HttpUtility.HtmlAttributeEncode(year) + "&table=" + System.Web.HttpUtility.HtmlAttributeEncode(table) + "&id=" + editID + "&url=PermissionListMX.aspx";
                                // View and edit open in mainFrame. Delete calls the client
                                // function ondelete with the row id.
                                htmlContainer.Append("<td align='center' clss='action'><a href='" + other + "&&flag=view' target=\"mainFrame\" data-id='" + editID + "' name='view'>查看</a>|<a href='" + other + "&&flag=update'  data-id='" + editID + "' target=\"mainFrame\" name='eidt'>编辑</a>|<a href='javascript:void(0);' onclick=\"ondelete('" + editID + "')\" data-id='" + editID + "' name='delete' target=\"mainFrame\">删除</a></td>");
                            }
                            else
                            {
                                htmlContainer.Append("<td></td>");
                            }
                        }
                    }
                }


            }


            htmlContainer.Append("</tr>");
        }
        htmlContainer.Append("</tbody>");
        htmlContainer.Append("</table>");


        // divvalue is read by the markup. The total count below counts all fetched rows, not just
        // the current page, and excludes the summary row.
        divvalue = htmlContainer.ToString();
        this.litAllCount.Text = dt.Rows.Count.ToString();
        litAllCount.Text = dt.Rows.Count.ToString();

    }




    /// <summary>
    /// Opens the entry form in add mode. id=-1 marks a new record, and url brings the user back
    /// here afterwards.
    /// </summary>
    protected void addBtn_Click(object sender, EventArgs e)
    {
        string js = Request.Params["js"];
        string table = Request.Params["table"];

        string year = Request.Params["year"];


        string otherUrl = "../DA_InfoCollect.aspx?" + "year=" + year + "&flag=add&table=" + table + "&js=" + js + "&url=PermissionListMX.aspx&id=-1";
        Response.Redirect(otherUrl);




    }
    /// <summary>
    /// Returns to the PermissionList page, keeping the year and js parameters.
    /// </summary>
    protected void goBackBtn_Click(object sender, EventArgs e)
    {

        string js = Request.Params["js"];
        string year = Request.Params["year"];


        string otherUrl = "../PermissionList.aspx?" + "year=" + year + "&js=" + js;
        Response.Redirect(otherUrl);
    }

    /// <summary>
    /// A static page method that client script can call. It returns the bare id on success, or
    /// "err" when CanDelData refuses the table or delData fails. Example: table "T" with id
    /// "12_Lin" deletes id "12" from "T_Lin" and returns "12".
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string DelData(string table, string id)
    {
        if (!CanDelData(table))
        {
            return "err";
        }
        if (id.Contains("_Lin"))
        {
            id = id.Replace("_Lin", "");
            table = table + "_Lin";
        }
        LANBEREX.DORTELOR.DA.GetEditPermissionDA dc = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();
        bool result = dc.delData(table, id);
        if (result)
        {
            return id;
        }
        else
        {
            return "err";
        }

    }

    //读取这里的表单数据
    private DataTable ReadExceldata(string file, string sheetName, DataTable dt, DataTable data, int j)
    {
        // 读取指定的表单


        int rowStartIndex = int.Parse(dt.Rows[j]["RowStartIndex2"].ToString());
        // Reads the position settings from row j of dt. The read starts at the letter getZiMu
        // gives for cellStartIndex plus rowStartIndex, and ends at the letter for cellStartIndex +
        // cellCount - 1. Example: start index 2 with 4 cells gives an end index of 5. For sheet
        // type "0" the end also gets rowStartIndex, so only one row is read. Otherwise the end is
        // a bare column letter. The incoming data argument is replaced by the result.
        int cellStartIndex = int.Parse(dt.Rows[j]["CellStartIndex2"].ToString());
        int cellCount = int.Parse(dt.Rows[j]["CellCount2"].ToString());

        string sheetName1 = dt.Rows[j]["SheelName"].ToString().Trim();
        truncateTable = dt.Rows[j]["表单名称"].ToString().Trim();
        string sheetType = dt.Rows[j]["表单类型"].ToString().Trim();


        ReadOrWriteExcel excel = new ReadOrWriteExcel(file);
        string startCell = excel.getZiMu(cellStartIndex);

        //同时读取excel多行（单表学院班级）
        string ednZiMu = excel.getZiMu(cellCount + cellStartIndex - 1);
        if (sheetType == "0")
        {
            ednZiMu = ednZiMu + rowStartIndex;

        }

        data = excel.BeginRead(startCell + rowStartIndex, ednZiMu, sheetName);

        return data;


    }



    /// <summary>
    /// Adds one to the page number. InitData hides this button on the last page, and only that
    /// keeps the page number in range.
    /// </summary>
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();

        // The sort is rebuilt from the hidden fields only when both the column and the direction
        // are set.
        txtCurrPage.Value = litCurrPage.Text;



        string sortName = Hid_name.Value;
        string sortAct = Hid_Paixu.Value;
        if (!String.IsNullOrEmpty(sortName) && !String.IsNullOrEmpty(sortAct))
        {
            sqlOrderWhere = sortName + " " + sortAct;
        }

        InitData(sqlOrderWhere, "", infoType);
    }
    /// <summary>
    /// Subtracts one from the page number. InitData hides this button on the first page.
    /// </summary>
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();


        txtCurrPage.Value = litCurrPage.Text;

        string sortName = Hid_name.Value;
        string sortAct = Hid_Paixu.Value;
        if (!String.IsNullOrEmpty(sortName) && !String.IsNullOrEmpty(sortAct))
        {
            sqlOrderWhere = sortName + " " + sortAct;
        }

        InitData(sqlOrderWhere, "", infoType);
    }
    /// <summary>
    /// Returns to page 1 and keeps the current sort.
    /// </summary>
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = "1";

        txtCurrPage.Value = litCurrPage.Text;

        string sortName = Hid_name.Value;
        string sortAct = Hid_Paixu.Value;
        if (!String.IsNullOrEmpty(sortName) && !String.IsNullOrEmpty(sortAct))
        {
            sqlOrderWhere = sortName + " " + sortAct;
        }

        InitData(sqlOrderWhere, "", infoType);

    }
    /// <summary>
    /// Jumps to the page count that the previous InitData wrote into endPage.
    /// </summary>
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = endPage.Text;

        txtCurrPage.Value = litCurrPage.Text;


        string sortName = Hid_name.Value;
        string sortAct = Hid_Paixu.Value;
        if (!String.IsNullOrEmpty(sortName) && !String.IsNullOrEmpty(sortAct))
        {
            sqlOrderWhere = sortName + " " + sortAct;
        }

        InitData(sqlOrderWhere, "", infoType);
    }
    //跳页
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        // Non-integer input is ignored without re-rendering. An integer beyond the page range
        // renders an empty page.
        if (!int.TryParse(txtCurrPage.Value.Trim(), out page)) return;
        litCurrPage.Text = page.ToString();

        string sortName = Hid_name.Value;
        string sortAct = Hid_Paixu.Value;
        if (!String.IsNullOrEmpty(sortName) && !String.IsNullOrEmpty(sortAct))
        {
            sqlOrderWhere = sortName + " " + sortAct;
        }
        InitData(sqlOrderWhere, "", infoType);
    }



    /// <summary>
    /// 按学校和表单名搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSeach_Click(object sender, EventArgs e)
    {

        // Returns to page 1 and renders without a sort column.
        litCurrPage.Text = "1";

        InitData("", "", infoType);



    }



    //全部删除
    protected void DelAllBtn_Click(object sender, EventArgs e)
    {
        // Deletes every row entered by the current user for the school and year recorded in 当前学校.
        // The "_Lin" decision uses the hidinfoType hidden field, not infoType. The grid is
        // re-rendered whether or not the delete succeeds.
        LANBEREX.DORTELOR.Entity.Users user = this.getUser();
        string table = Request.Params["table"];

        string sRUser = " and [录入人]='" + user.UserID.ToString() + "' and [学校代码]=(select top(1)CurrentSchoolID from 当前学校) and [学年]=(select top(1)CurrentYear from 当前学校)";
        string inputInfo = hidinfoType.Value;
        if (inputInfo == "0")
        {
            table = table + "_Lin";
        }
        bool result = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().delallData(table, sRUser);
        if (result)
        {
            InitData("", "", infoType);
        }
        else
        {
            InitData("", "", infoType);
        }
    }

    /// <summary>
    /// Exports the table to an .xls file. The form number is "A" plus 编号 with dots turned into
    /// dashes, e.g. "7.6.1" becomes "A7-6-1". The Down folder is emptied first. Each sheet of the
    /// form is queried, with the user's scope applied, and added to the workbook list before the
    /// file is written and downloaded.
    /// </summary>
    protected void btnAll0_Click(object sender, EventArgs e)
    {
        try
        {
            string table = Request.Params["table"];
            string sheetName = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getSheetNamebyTableName(table);
            ImportAndExport dalIE = new ImportAndExport();
            DataTable dtB = dalIE.getListByBiaodan(table.ToString());
            //表单编号
            string BiaodanNumber = string.Empty;
            //表单名称
            string tablename = string.Empty;
            string BiaodanNumberName = string.Empty;
            if (dtB.Rows.Count > 0)
            {
                BiaodanNumber = "A" + dtB.Rows[0]["编号"].ToString().Replace(".", "-");
                tablename = dtB.Rows[0]["tablename"].ToString();
                BiaodanNumberName = BiaodanNumber + " " + tablename;
            }




            string path = Server.MapPath("~/").ToString();
            string outpath = @"/ExcelTemplate/Down/";
            if (!Directory.Exists(Server.MapPath(outpath)))
                Directory.CreateDirectory(Server.MapPath(outpath));
            // The output folder is emptied before each export, so only the new file is served from
            // it.
            WinZipHelper.DeleteDirectory(Server.MapPath(outpath));

            string currentUserName = this.getUser().LoginName;
            string CurrentSchoolID = dalIE.getCurrentSchool();
            if (CurrentSchoolID == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }


            // getCurrentSchool returns "schoolId,year". Without a comma, index [1] throws, and the
            // catch below shows the message.
            string currentSchoolID = CurrentSchoolID.Split(',')[0];
            string currentYearID = CurrentSchoolID.Split(',')[1];
            LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL bllTwoDepartmentTable1 = new LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL();
            //定义一个列表list，
            List<LANBEREX.DORTELOR.Entity.ExcelTable> list = new List<LANBEREX.DORTELOR.Entity.ExcelTable>();
            DataTable tableName = dalIE.getTableInfoByTableName(tablename);
            //比如《馆藏图书资料》表中就会有两个表单，所以需要循环，取出所有的表单
            for (int j = tableName.Rows.Count, n = 0; n < j; n++)
            {
                string SheelName = tableName.Rows[n]["表单名称"].ToString();
                if (infoType == "0")
                {
                    SheelName = SheelName + "_Lin";
                }
                int RowStartIndex = int.Parse(tableName.Rows[n]["RowStartIndex2"].ToString());
                int CellStartIndex = int.Parse(tableName.Rows[n]["CellStartIndex2"].ToString());
                string sqlWhere = string.Empty;
                DataTable dt = new DataTable();
                // Admin logins export every row for the school and year. Other users export only
                // rows they entered.
                if (currentUserName == "sadmin" || currentUserName == "radmin")
                {
                    dt = dalIE.getExportData("", SheelName, " 学校代码='" + currentSchoolID + "' and 学年='" + currentYearID + "'", "admin", "");
                }
                else
                {
                    dt = dalIE.getExportData("", SheelName, " 学校代码='" + currentSchoolID + "' and 学年='" + currentYearID + "' and [录入人]='" + this.getUser().UserID.ToString() + "' ", "user", "");
                }
                // For these tables, department ids are replaced in place by department names. A
                // lookup that returns no row leaves the id as it is.
                switch (tablename)
                {
                    case "开设专业":
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string TableFieldName3 = dt.Rows[i]["所属系部"].ToString();
                            DA_TwoDepartemtDA bllTwoDepartmentTable = new DA_TwoDepartemtDA();
                            DataSet dsTwoDepartmentTable = bllTwoDepartmentTable.getDatsetByID(TableFieldName3);
                            if (dsTwoDepartmentTable.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i]["所属系部"] = dsTwoDepartmentTable.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "课程设置":
                    case "校内实践基地":
                    case "校外实践基地":
                    case "应届毕业生信息表":
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string TableFieldName3 = dt.Rows[i]["二级院系名称"].ToString();
                            DA_TwoDepartemtDA bllTwoDepartmentTable = new DA_TwoDepartemtDA();
                            DataSet dsTwoDepartmentTable = bllTwoDepartmentTable.getDatsetByID(TableFieldName3);
                            if (dsTwoDepartmentTable.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i]["二级院系名称"] = dsTwoDepartmentTable.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "校内兼课人员基本情况":
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string TableFieldName3 = dt.Rows[i]["任职部门"].ToString();
                            DataSet dsTwoDepartmentTable = bllTwoDepartmentTable1.getBumenDatsetByID(TableFieldName3);
                            if (dsTwoDepartmentTable.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i]["任职部门"] = dsTwoDepartmentTable.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "专职教学管理人员基本情况":
                    case "专职学生管理人员基本情况":
                    case "专职招生就业指导人员基本情况":
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string TableFieldName3 = dt.Rows[i]["所属部门"].ToString();
                            DataSet dsTwoDepartmentTable = bllTwoDepartmentTable1.getBumenDatsetByID(TableFieldName3);
                            if (dsTwoDepartmentTable.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i]["所属部门"] = dsTwoDepartmentTable.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "志愿者":
                    case "红十字会":
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string TableFieldName3 = dt.Rows[i]["学校分管部门"].ToString();
                            DataSet dsTwoDepartmentTable = bllTwoDepartmentTable1.getBumenDatsetByID(TableFieldName3);
                            if (dsTwoDepartmentTable.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i]["学校分管部门"] = dsTwoDepartmentTable.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "学生社团":
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string TableFieldName3 = dt.Rows[i]["登记情况-批准单位（部门）"].ToString();
                            DataSet dsTwoDepartmentTable = bllTwoDepartmentTable1.getBumenDatsetByID(TableFieldName3);
                            if (dsTwoDepartmentTable.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i]["登记情况-批准单位（部门）"] = dsTwoDepartmentTable.Tables[0].Rows[0]["部门名称"].ToString();
                            }

                            string TableFieldName4 = dt.Rows[i]["学校指导部门"].ToString();
                            DataSet dsTwoDepartmentTable1 = bllTwoDepartmentTable1.getBumenDatsetByID(TableFieldName4);
                            if (dsTwoDepartmentTable1.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i]["学校指导部门"] = dsTwoDepartmentTable1.Tables[0].Rows[0]["部门名称"].ToString();
                            }


                        }
                        break;
                    default:
                        break;
                }

                // An empty result is still added as an entry, with a placeholder column named "0".
                if (dt.Rows.Count > 0 && dt != null)
                {
                    list.Add(new LANBEREX.DORTELOR.Entity.ExcelTable(RowStartIndex, CellStartIndex, dt));
                }
                else
                {
                    dt.Columns.Add("0");
                    list.Add(new LANBEREX.DORTELOR.Entity.ExcelTable(RowStartIndex, CellStartIndex, dt));
                }
            }


            // The sheet named A7-6-1招生汇总表 is never written by this exporter.
            if (list.Count > 0 && sheetName != "A7-6-1招生汇总表")
            {
                ExcelHelper.ExportExcelData(path, BiaodanNumberName, list, tablename);
            }


            //文件位置
            string fileDir = outpath + BiaodanNumber + " " + tablename + ".xls";
            // Sends the file under the short name, which is the form number plus ".xls".
            DownLoad dd = new DownLoad(this);
            string filename = BiaodanNumber + ".xls";
            dd.DownLoadFile2(filename, fileDir);

        }
        catch (Exception ex)
        {
            // Removes line breaks and escapes backslashes and double quotes so the message fits in
            // the alert's script string.
            alert(ex.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\").Replace("\"", "\\\""));

        }
    }

    /// <summary>
    /// Builds the same sheet list as btnAll0_Click, but every sheet gets an empty DataTable, so it
    /// exports blank templates. It then zips the whole Down folder and streams the zip as
    /// "&lt;year&gt;_ExcelFiles.zip".
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            string table = Request.Params["table"];
            string sheetName = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getSheetNamebyTableName(table);
            ImportAndExport dalIE = new ImportAndExport();
            DataTable dtB = dalIE.getListByBiaodan(table.ToString());
            string BiaodanNumber = string.Empty;
            string tablename = string.Empty;
            string BiaodanNumberName = string.Empty;

            if (dtB.Rows.Count > 0)
            {
                BiaodanNumber = "A" + dtB.Rows[0]["编号"].ToString().Replace(".", "-");
                tablename = dtB.Rows[0]["tablename"].ToString();
                BiaodanNumberName = BiaodanNumber + " " + tablename;
            }

            string path = Server.MapPath("~/").ToString();

            string outpath = path + @"/ExcelTemplate/Down/";
            if (!Directory.Exists(outpath))
                Directory.CreateDirectory(outpath);
            // Clearing the folder first means the zip holds only files written by this request.
            WinZipHelper.DeleteDirectory(outpath);


            string currentUserName = this.getUser().LoginName;

            string CurrentSchoolID = dalIE.getCurrentSchool();
            if (CurrentSchoolID == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }
            string currentSchoolID = CurrentSchoolID.Split(',')[0];
            string currentYearID = CurrentSchoolID.Split(',')[1];
            LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL bllTwoDepartmentTable1 = new LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL();
            List<LANBEREX.DORTELOR.Entity.ExcelTable> list = new List<LANBEREX.DORTELOR.Entity.ExcelTable>();
            DataTable tableName = dalIE.getTableInfoByTableName(tablename);
            DataTable dt1;
            for (int j = tableName.Rows.Count, n = 0; n < j; n++)
            {
                int RowStartIndex = int.Parse(tableName.Rows[n]["RowStartIndex2"].ToString());
                int CellStartIndex = int.Parse(tableName.Rows[n]["CellStartIndex2"].ToString());
                string sqlWhere = string.Empty;
                dt1 = new DataTable();
                list.Add(new LANBEREX.DORTELOR.Entity.ExcelTable(RowStartIndex, CellStartIndex, dt1));
            }

            if (list.Count > 0 && sheetName != "A7-6-1招生汇总表")
            {
                ExcelHelper.ExportExcelData(path, BiaodanNumberName, list, tablename);
            }

            // The zip is written into the same folder it archives, after ExportExcelData has
            // produced the workbook there.
            WinZipHelper.ZipFile(outpath, outpath + "Down.zip");
            Response.Clear();
            Response.ContentType = "application/x-zip-compressed";
            Response.AddHeader("Content-Disposition", "attachment;filename=" + currentYearID + "_ExcelFiles.zip");
            string fileDir2 = outpath + "Down.zip";
            Response.TransmitFile(fileDir2);
            Response.Flush();
            Response.SuppressContent = true;
            // Flush, SuppressContent and CompleteRequest end the response after the file, so no
            // page markup follows the zip bytes.
            Context.ApplicationInstance.CompleteRequest();
        }
        catch (Exception ex)
        {
            alert(ex.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\").Replace("\"", "\\\""));

        }
    }

    /// <summary>
    /// Applies the sort chosen by clicking a header. Hid_name and Hid_Paixu hold the column and the
    /// direction.
    /// </summary>
    protected void lbOrder_Click(object sender, EventArgs e)
    {
        txtCurrPage.Value = "1";
        string sortName = Hid_name.Value;
        string sortAct = Hid_Paixu.Value;
        if (!String.IsNullOrEmpty(sortName) && !String.IsNullOrEmpty(sortAct))
        {
            sqlOrderWhere = sortName + " " + sortAct;
        }

        InitData(sqlOrderWhere, "", infoType);

    }

    /// <summary>
    /// Shows every row on one page: the "all" argument makes InitData set the page size to the row
    /// count.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        txtCurrPage.Value = "1";
        litCurrPage.Text = "1";

        string sortName = Hid_name.Value;
        string sortAct = Hid_Paixu.Value;
        if (!String.IsNullOrEmpty(sortName) && !String.IsNullOrEmpty(sortAct))
        {
            sqlOrderWhere = sortName + " " + sortAct;
        }

        InitData(sqlOrderWhere, "all", infoType);
    }
    /// <summary>
    /// Re-renders with the new page size, keeping the current page number and dropping the sort.
    /// </summary>
    protected void txtPageSize_TextChanged(object sender, EventArgs e)
    {


        InitData("", "", infoType);
    }
}
