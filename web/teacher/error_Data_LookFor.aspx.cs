/*
 * Shows one data table, chosen by the table and year request parameters, as paged HTML, and offers
 * delete, delete-all, review, sorting and Excel export. With infoType "0" it reads the table's
 * _Lin variant; otherwise it reads the base table. Nearly every event handler rebuilds the grid
 * through getDataList, passing a sort made from the hidden Hid_name and Hid_Paixu fields. The page
 * number survives postbacks in litCurrPage and across visits in Session mxpageIndex. infoType and
 * the rows last fetched (dataDelte) live in session, so delete-all and review act on the rows of
 * the latest rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Data;
using System.Text;
using LANBEREX.Common;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using System.IO;

public partial class teacher_error_Data_LookFor : BasePage
{
    #region 嵌套代码
    /// <summary>
    /// Holds a "column direction" sort built from the hidden fields during a postback. As an
    /// instance field it starts empty on every request.
    /// </summary>
    private string sqlOrderWhere = string.Empty;
    /// <summary>
    /// Set by getDataList to the sort text it accepted. Header links whose column name this text
    /// contains are drawn in red.
    /// </summary>
    private string tableZiduan = string.Empty;
    private string truncateTable = string.Empty;
    protected string biaomingcheng = string.Empty;
    protected string dangqiannianfen = string.Empty;
    protected string divvalue = string.Empty;
    /// <summary>
    /// Backed by the session key errLookFor_infoType, so this static property still holds one value
    /// per user session. It reads as "0", the _Lin table, until error_info_Click or
    /// normal_info_Click stores a value.
    /// </summary>
    public static string infoType
    {
        get { object v = HttpContext.Current.Session["errLookFor_infoType"]; return v == null ? "0" : v.ToString(); }
        set { HttpContext.Current.Session["errLookFor_infoType"] = value; }
    }
    /// <summary>
    /// Backed by a session key and holding the rows fetched by the latest getDataList call. When
    /// nothing is stored, a new empty table is returned, so callers never receive null.
    /// </summary>
    public static DataTable dataDelte
    {
        get { DataTable v = HttpContext.Current.Session["errLookFor_dataDelte"] as DataTable; return v ?? new DataTable(); }
        set { HttpContext.Current.Session["errLookFor_dataDelte"] = value; }
    }
    protected string htmltable = string.Empty;
    protected string htmlyear = string.Empty;
    protected string pageIndex = string.Empty;
    /// <summary>
    /// getDataList sets this to "no" for the fixed list of table names in its switch; for any other
    /// table it stays empty.
    /// </summary>
    protected string iscopytalbe = "";
    #endregion

    #region Page_Load(页面加载)
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request builds the grid from the request parameters. Postbacks rebuild it
        // in the event handlers, which keeps the sort and page that the user chose.
        if (!this.IsPostBack)
        {
            TemplateDA datain = new TemplateDA();
            GetEditPermissionDA getMoNameDA = new GetEditPermissionDA();
            htmltable = Request.Params["table"];
            htmlyear = Request.Params["year"];
            //获取来源页码
            pageIndex = Request.Params["pageIndex"];

            this.biaomingcheng = "表名称：" + getMoNameDA.getTableMingcheng(htmltable) + "&nbsp;&nbsp;";
            Users user = getUser();
            this.hidUserType.Value = user.LoginName;
            txtYear.Value = htmlyear;
            string currentyear = new DA_BaseManagerBL().Get_CurrentInfo().currentYear;
            // The school's edit flag is lower-cased and placed in a hidden field, so the browser
            // receives it with the page.
            this.txtEditAble.Value = new GetEditPermissionDA().getSchoolEditFlag(user.SchoolID).ToLower();

            txtTable.Value = htmltable;
            // Restores the page number that the previous getDataList left in session, so coming
            // back to this page opens the same page. A stale or non-numeric value is reset to 1
            // inside getDataList.
            if (Session["mxpageIndex"] != null && Session["mxpageIndex"].ToString() != "")
            {
                litCurrPage.Text = Session["mxpageIndex"].ToString();
            }
            // The default view has no sort, uses normal paging, and reads the table that infoType
            // selects.
            getDataList(string.Empty, string.Empty, infoType);
        }
    }
    #endregion
    #region getDataList(获取列表)
    /// <summary>
    /// 获取列表
    /// </summary>
    private void getDataList(string Orderwhere, string allOr, string infotype)
    {
        // Builds the whole grid. It sets button visibility, fetches all rows for the school and
        // year (plus a department filter for some admins) and copies only the current page's rows
        // into dt3. A totals row can come first. dt3 is then rendered as HTML into divvalue.
        // Orderwhere is a "column direction" sort; a non-empty allOr shows every row on one page.
        // The table name comes from the request, not from a parameter.
        string tableName = Request.Params["table"];
        string titleName = string.Empty;
        if (tableName.Contains("View_"))
        {
            txtTable.Value = tableName;
        }
        else
        {
            txtTable.Value = tableName;
        }
        GetEditPermissionDA getMoNameDA = new GetEditPermissionDA();
        //获取表的中文名称
        DA_TwoDepartemtBL moshiSchoolCodeBL = new DA_TwoDepartemtBL();
        string tableTitleName = getMoNameDA.getSNbyTableName(tableName);
        #region 科技二处的，表单不能新增
        forbid_DA forbidDAA = new forbid_DA();
        //获取禁止新增的表单
        DataSet dsTableNameA = forbidDAA.getAll();
        // copyAddBtn ends visible only when tableName matches some forbidName, and the break keeps
        // that result. A non-matching row sets it hidden. An empty list leaves its visibility as
        // it was.
        for (int iIndex = 0; iIndex < dsTableNameA.Tables[0].Rows.Count; iIndex++)
        {
            if (tableName.Trim() == dsTableNameA.Tables[0].Rows[iIndex]["forbidName"].ToString().Trim())
            {
                copyAddBtn.Visible = true;
                break;
            }
            else
            {
                copyAddBtn.Visible = false;
            }
        }
        #endregion
        //获取是否是最后一个有数据的表单
        TemplateDA templateDA = new TemplateDA();
        // This count is compared with the fetched row count further down. When the two are equal
        // and non-zero, the add, delete and edit buttons are hidden with inline styles.
        int checkInfoStatus = templateDA.GetShenhezhuangtaiByTableName(tableName);
        ImportAndExport dataBll = new ImportAndExport();
        string schoolCode = dataBll.getCurrentSchool();
        // getCurrentSchool returns a comma-separated value: the school code first, then a value
        // that btnAll0_Click uses as the 学年 filter. An empty value writes an alert script and
        // returns before anything is rendered.
        if (schoolCode == "")
        {
            Response.Write("<script>alert('请维护学校代码')</script>");
            return;
        }
        string usrStr = schoolCode;
        string school = usrStr.Split(',')[0];
        string year = Request.Params["year"];
        dangqiannianfen = "当前编辑的年份：" + getMoNameDA.getCurrentYear();
        string whereStr = "1=1";

        //查询当前登陆用户是否具有编辑与删除此表的权限（科技二处根据二级院系，其他根据录入人）
        Users user = getUser();//获取登陆用户

        string tableFiledName = new GetEditPermissionDA().getIsMultirowTable(tableName);
        // For tables where getIsMultirowTable returns "0", the add button is hidden once
        // getIsEditTable reports true for this user.
        if (tableFiledName.Equals("0"))
        {
            bool aa = new GetEditPermissionDA().getIsEditTable(tableName, user.UserID.ToString());
            if (aa)
            {
                this.copyAddBtn.Attributes.Add("style", "display:none");
            }
        }
        string tableEditFlag = "";

        // Only CollegeAdmin users with an ErJiYuanxi value get a department filter. Doubling
        // single quotes keeps the name inside its SQL string literal. The same fragment is reused
        // below for the count query.
        if (user.UserType == UserTypeEnum.CollegeAdmin)
        {
            LANBEREX.DORTELOR.DA.DA_Authority AQYsql = new LANBEREX.DORTELOR.DA.DA_Authority();
            string UserDeptName = user.DepName;//系统管理员所属处级单位

            string UserInsideDeptName = user.ErJiYuanxi;//系统管理员所属二级院系

            if (!string.IsNullOrEmpty(UserDeptName))//非科技二处的管理员
            {
                string role = string.Empty;
                AQYsql.getRoleByDepName(UserDeptName);//角色名称
            }
            if (!string.IsNullOrEmpty(UserInsideDeptName))//科技二处的管理员
            {
                tableEditFlag = " and ErJiYuanxi='" + user.ErJiYuanxi.Replace("'", "''") + "'";
            }
        }
        string order = string.Empty;
        bool isTotalRow = false;//是否需要计算总数
        if (!string.IsNullOrEmpty(Orderwhere) && (Orderwhere.IndexOfAny(new char[] { '\'', '"', ';', ',', '(', ')' }) > -1 || Orderwhere.Contains("--") || Orderwhere.Contains("/*")))
        {
            Orderwhere = string.Empty;
        }
        if (!string.IsNullOrEmpty(Orderwhere))
        {
            order = tableName + "." + Orderwhere;
            tableZiduan = Orderwhere;
        }
        // This reads the static infoType, not the infotype parameter. The _Lin suffix is stripped
        // again right after the fetch, so every later lookup uses the base name.
        if (infoType == "0")
        {
            tableName = tableName + "_Lin";
        }
        DataTable dt = new DataTable();
        whereStr = whereStr + tableEditFlag;
        // int.Parse throws when the year parameter is missing or is not a number.
        dt = getMoNameDA.getDataBySchoolAndTableName(school, tableName, int.Parse(year), whereStr, order);
        // All fetched rows are stored, not just the current page. delAllBtn_Click and
        // btShenhe_Click act on this whole set.
        dataDelte = dt;
        if (checkInfoStatus == dt.Rows.Count && dt.Rows.Count != 0)
        {
            this.copyAddBtn.Attributes.Add("style", "display:none");
            this.DelBtn.Attributes.Add("style", "display:none");
            this.EditBtn.Attributes.Add("style", "display:none");
        }
        tableName = tableName.Replace("_Lin", "").ToString();
        if (dt.Rows.Count > 0)
        {
            // Remove throws if the query did not return these three columns. dt3 then clones the
            // remaining schema, with no rows, to receive only what is displayed.
            dt.Columns.Remove("学校代码");
            dt.Columns.Remove("二级院系");
            dt.Columns.Remove("学年");
            DataTable dt3 = dt.Clone();
            //显示页码
            int currIndex;
            // A non-numeric page text, such as an empty one, resets to page 1. currIndex then
            // becomes zero-based.
            if (!int.TryParse(this.litCurrPage.Text, out currIndex))
            {
                currIndex = 1;
                this.litCurrPage.Text = "1";
            }
            currIndex = currIndex - 1;
            // This count query uses the same school and year, with the department filter renamed
            // from ErJiYuanxi to the 二级院系 column.
            string whereCount = " [学校代码]='" + school + "' and [学年]='" + year + "'";
            whereCount += tableEditFlag.Replace("ErJiYuanxi", "二级院系");
            DataTable dtCount = getMoNameDA.getTableCount(tableName, whereCount);
            // When a count table comes back, a row is added to dt3 as row 0. It fills only the
            // columns present in both tables, skips 序号, and stays blank if the count table has no
            // rows. isTotalRow makes the renderer label this row 统计 and changes the numbering.
            if (dtCount != null)
            {
                isTotalRow = true;
                DataRow newCol = dt3.NewRow();
                for (int i = 0; i < dt3.Columns.Count; i++)
                {
                    if (dtCount.Rows.Count > 0 && dtCount.Columns.IndexOf(dt3.Columns[i].ColumnName) > -1 && dt3.Columns[i].ColumnName.Trim() != "序号")
                    {
                        newCol[dt3.Columns[i].ColumnName] = dtCount.Rows[0][dt3.Columns[i].ColumnName].ToString();
                    }
                }
                dt3.Rows.Add(newCol);
            }
            int pageIndex = 0;
            int pagesize = 0;
            // Page size is chosen in order. It is all rows when allOr is set, then a positive
            // number typed in txtPageSize, then the pageSize config value. Writing the result back
            // to txtPageSize keeps it for later rebuilds.
            if (!string.IsNullOrEmpty(allOr))
            {
                pagesize = dt.Rows.Count;
                txtPageSize.Text = pagesize.ToString();
            }
            else if (!string.IsNullOrEmpty(txtPageSize.Text) && int.TryParse(txtPageSize.Text, out pagesize) && pagesize > 0)
            {
                txtPageSize.Text = pagesize.ToString();
            }
            else
            {
                pagesize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
                txtPageSize.Text = Utils.getConfigValue("pageSize");
            }

            if (Session["Resolution"] != null && Session["Resolution"].ToString() != "")
            {
                int juge = int.Parse(Session["Resolution"].ToString());
            }

            // pageIndex rises each time rowIndex reaches a non-zero multiple of pagesize, and rows
            // on page currIndex are copied. Example: 45 rows with pagesize 20 and currIndex 1
            // copies rows 20–39, and pageIndex ends at 2, the last zero-based page. A currIndex
            // beyond that copies no data rows.
            for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
            {
                if (rowIndex != 0 && rowIndex % pagesize == 0)
                {
                    pageIndex++;
                }
                if (pageIndex == currIndex)
                {
                    DataRow newColRow = dt3.NewRow();
                    for (int i = 0; i < dt3.Columns.Count; i++)
                    {
                        newColRow[i] = dt.Rows[rowIndex][i];
                    }
                    dt3.Rows.Add(newColRow);
                }
            }
            if (tableName.Contains("View_"))
            {
                this.tableImport.Visible = false;
                this.normal_info.Visible = false;
                this.error_info.Visible = false;
            }

            this.btnPerPage.Visible = true;
            this.btnNextPage.Visible = true;
            this.btnFirstPage.Visible = true;
            this.btnLastPage.Visible = true;
            // endPage shows the last page as a one-based number. btnLastPage_Click copies it into
            // litCurrPage.
            endPage.Text = (pageIndex + 1).ToString();
            // Stored one-based so that Page_Load can put it straight back into litCurrPage on the
            // next visit.
            Session["mxpageIndex"] = currIndex + 1;
            //设置页码按钮
            if (currIndex == 0)
            {
                this.btnFirstPage.Visible = false;
                this.btnPerPage.Visible = false;
            }
            // First and previous are hidden on page one; next and last are hidden on the final
            // page. With a single page, all four are hidden.
            if (currIndex == pageIndex)
            {
                this.btnNextPage.Visible = false;
                this.btnLastPage.Visible = false;
            }
            #region 判断当前表是否是多行还是单行
            //判断是多行还是单行
            getMoNameDA.getIsMultirowTable(tableName);
            #endregion

            #region 给表格加样式
            //移除数据库表中不需要的数据字段
            DataTable dt2 = null;
            // dt2 holds the per-field header widths of this table, stored in the TableField and
            // TitileWidth columns.
            dt2 = new GetEditPermissionDA().getTableNumField(tableName);
            StringBuilder sb = new StringBuilder();
            string tablestr = string.Empty;

            // Tables in this list get min-width 100% and iscopytalbe "no". Every other table gets
            // a fixed min-width of 3800px.
            switch (tableName)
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
                    sb.Append("<table id='datalist' class='table1' border='1'style='min-width:100%;' align='center' cellpadding='0' cellspacing='0'>");                 
                    break;
                default:
                    sb.Append("<table id='datalist' class='table1' border='1'style='min-width:3800px;' align='center' cellpadding='0' cellspacing='0'>");
                    break;
            }

                sb.Append("<thead>");

                //标题样式
                string headerWidth = getMoNameDA.getTableWidthbyTableName("OrderWidth", tableName);
                // The OrderWidth value applies only to the 序号 header. An empty value leaves that
                // header's style empty.
                if (!string.IsNullOrEmpty(headerWidth))
                {
                    headerWidth = "min-width:" + headerWidth + "px;";
                }
                // The header of the sorted column is drawn red. Because tableZiduan holds "column
                // direction", Contains matches the column name part.
                if (!string.IsNullOrEmpty(tableZiduan))
                {
                    if (tableZiduan.Contains("序号"))
                    {
                        sb.Append("<th  align='center' style='" + headerWidth + "'><a style='color:red;' href=\"javascript:showOrder('序号')\">序号</a></th>");
                    }
                    else
                    {
                        sb.Append("<th  align='center' style='" + headerWidth + "'><a href=\"javascript:showOrder('序号')\">序号</a></th>");
                    }
                }
                else
                {
                    sb.Append("<th  align='center' style='" + headerWidth + "'><a href=\"javascript:showOrder('序号')\">序号</a></th>");
                }
                // XH is -1 when dt3 has no 序号 column. In that case the body loop skips no cell by
                // position.
                int XH = dt3.Columns.IndexOf("序号");
                int columnCount = dt3.Columns.Count;
                int UserInputColumu = 0;//目前数据库表中的用户字段数量
                for (int i = 0; i < columnCount; i++)
                {
                    // 序号 already has its own header. 角色 and 编号 get no header here and no cell in
                    // the body.
                    if (dt3.Columns[i].ColumnName != "序号" && dt3.Columns[i].ColumnName != "角色" && dt3.Columns[i].ColumnName != "编号")
                    {
                        string tempWidth = "";
                        // The first dt2 row whose TableField equals the column name sets the
                        // width. When nothing matches, the width stays empty.
                        for (int j = 0; j < dt2.Rows.Count; j++)
                        {
                            if (dt2.Rows[j]["TableField"].ToString().Trim() == dt3.Columns[i].ColumnName.Trim())
                            {
                                tempWidth = "min-width:" + dt2.Rows[j]["TitileWidth"].ToString().Trim() + "px;";

                                break;
                            }
                        }
                        //获得用户输入字段的数量
                        UserInputColumu++;
                        string ColumnNameTitle = dt3.Columns[i].ColumnName.ToString();
                        //替换标题名称                    
                        string TableFieldName = new TemplateDA().gettableTableFieldName(tableName.Replace("View_", ""), ColumnNameTitle);

                        string titlename = string.Empty;
                        if (!string.IsNullOrEmpty(TableFieldName))
                        {
                            titlename = TableFieldName.ToString().Trim();
                        }
                        else
                        {
                            titlename = dt3.Columns[i].ColumnName.ToString().Trim();
                        }
                        // 录入人 takes the UserWidth value when one is set. 审核类型 and 审核状态 are fixed
                        // at 60px, overriding any width from dt2.
                        if (titlename == "录入人")
                        {
                            string UserTitleWidth = getMoNameDA.getTableWidthbyTableName("UserWidth", tableName);
                            if (!string.IsNullOrEmpty(UserTitleWidth))
                            {
                                tempWidth = "min-width:" + UserTitleWidth + "px;";
                            }
                        }
                        if (titlename == "审核类型" || titlename == "审核状态")
                        {
                            tempWidth = "min-width:60px;";
                        }
                        // Yanzheng in a header is shown as 错误提示, and every asterisk is removed.
                        // Only the displayed text changes; the showOrder link still passes the raw
                        // column name.
                        titlename = titlename.Replace("Yanzheng", "错误提示");
                        titlename = titlename.Replace("*", "");

                        StringBuilder str = new StringBuilder();//拼接不需要的标题
                        str.Append(",全日制高职招生数（人）");
                        str.Append(",全日制普通高职学历教育在校生总数（人）");
                        str.Append(",在校生数（人）-总人数");
                        str.Append(",当年招生数（人）合计");
                        str.Append(",在校生数（人）合计");
                        str.Append(",社会培训（人次）合计");
                        if (!string.IsNullOrEmpty(tableZiduan))
                        {
                            if (tableZiduan.Contains(ColumnNameTitle))
                            {
                                sb.Append("<th  align='center' style='" + tempWidth + "'><a style='color:red;' href=\"javascript:showOrder('" + ColumnNameTitle + "')\">" + titlename + "</a></th>");
                            }
                            else
                            {
                                sb.Append("<th  align='center' style='" + tempWidth + "'><a href=\"javascript:showOrder('" + ColumnNameTitle + "')\">" + titlename + "</a></th>");
                            }
                        }
                        else
                        {
                            sb.Append("<th  align='center' style='" + tempWidth + "'><a href=\"javascript:showOrder('" + ColumnNameTitle + "')\">" + titlename + "</a></th>");
                        }
                    }
                }
                // One trailing header for the action column. It matches the single action cell
                // written after the last data column of each row.
                sb.Append("<th  align='center' style='width:140px;'>编辑</th>");//最后增加对应的列，编辑
                // Records how many data headers were written, excluding 序号, 角色 and 编号, in a hidden
                // field sent with the page.
                this.hidColumu.Value = UserInputColumu.ToString();//数据表中用户字段的总数
                sb.Append("</thead>");
                sb.Append("<tbody>");

                for (int i = 0; i < dt3.Rows.Count; i++)//Rows
                {
                    string xuhao = string.Empty;
                    string SHLX = string.Empty;
                    // A missing 序号 or 审核类型 column throws inside the try and leaves the value
                    // empty. 序号 is read first, so it is still set when only 审核类型 is missing.
                    try
                    {
                        xuhao = dt3.Rows[i]["序号"].ToString();
                        SHLX = dt3.Rows[i]["审核类型"].ToString();
                    }
                    catch (Exception ex)
                    {

                    }
                    // Even rows get the hover class. SHLX carries 审核类型, id carries 序号, and name
                    // carries 录入人. Reading 录入人 sits outside the try, so that column must exist.
                    if (i % 2 == 0)
                    {
                        sb.Append("<tr  class='hover' SHLX='" + SHLX + "' name='" + dt3.Rows[i]["录入人"].ToString() + "'  style='text-align:center;' id='" + xuhao + "' >");
                    }
                    else
                    {
                        sb.Append("<tr  SHLX='" + SHLX + "' style='text-align:center;' id='" + xuhao + "' name='" + dt3.Rows[i]["录入人"].ToString() + "'>");

                    }
                    // With a totals row, row 0 is labelled 统计 and later rows show their 序号.
                    // Without one, rows are numbered 1, 2, … again on every page.
                    if (isTotalRow && i != 0)
                    {
                        sb.Append("<td align='center'> " + xuhao + "</td>");
                    }
                    else if (isTotalRow)
                    {
                        sb.Append("<td align='center'> 统计</td>");
                    }
                    else
                    {
                        sb.Append("<td align='center'> " + (i + 1).ToString() + "</td>");
                    }
                    for (int cIndex = 0; cIndex < columnCount; cIndex++)//Columns
                    {
                        if (XH != cIndex)
                        {
                            // A value of exactly "-1" is shown as an empty cell. The continue also
                            // skips the action-cell check, so a row whose last column holds -1
                            // gets no action cell.
                            if ("-1".Equals(dt3.Rows[i][cIndex].ToString()))
                            {
                                sb.Append("<td align='center'></td>");
                                continue;
                            }
                            string str = string.Empty;
                            string value = dt3.Rows[i][cIndex].ToString();

                            // Values containing 不能为空 get a red background on their cell.
                            if (value.Contains("不能为空"))
                            {
                                str = "style=\"background:red;\"";
                            }

                            // The cut follows the header's GetStringLength, doubled when there are
                            // at most 10 columns. Example: with a budget of 4 in a 12-column table
                            // and a 10-character value that measures longer, the value becomes its
                            // first 4 characters plus "...". The full value stays in the tooltip
                            // and the popup.
                            int length = Utils.GetStringLength(dt3.Columns[cIndex].ColumnName);//标题最大长度
                            if (Utils.GetStringLength(value) > length)
                            {
                                if (columnCount <= 10)
                                {
                                    length *= 2;
                                }
                                if (length > value.Length)
                                {
                                    length = value.Length;
                                }
                                else
                                {
                                    value = value.Substring(0, length) + "...";
                                }
                            }
                            // The number shown in the popup heading is i itself when there is a
                            // totals row (row 0 is that totals row) and i + 1 otherwise.
                            int ohXuhao = i;
                            if (!isTotalRow)
                            {
                                ohXuhao = i + 1;
                            }
                            if (dt3.Columns[cIndex].ColumnName != "角色" && dt3.Columns[cIndex].ColumnName != "编号")
                            {
                                // The tooltip turns ASCII apostrophes into ‘ before encoding. The
                                // span shows the possibly truncated text, and the hidden div holds
                                // the full encoded value for hs.htmlExpand.
                                sb.Append("<td align='center' title='" + HttpUtility.HtmlEncode(dt3.Rows[i][cIndex].ToString().Replace("'","‘")) + "' " + str + "><div><span onclick=\"return hs.htmlExpand(this, { headingText:'序号为【" + ohXuhao + "】的 " + dt3.Columns[cIndex].ColumnName + " 值为：'})\" style=\"cursor:pointer\">" + HttpUtility.HtmlEncode(value) + "</span><div  class='highslide-maincontent'>" + HttpUtility.HtmlEncode(dt3.Rows[i][cIndex].ToString()) + "</div> </div></td>");
                            }
                            // After the last column, the action cell passes 序号 to viewsource,
                            // editsource and deletesource. The totals row leaves 序号 unset, so it
                            // gets an empty cell.
                            if (cIndex == columnCount - 1)
                            {
                                if (!string.IsNullOrEmpty(xuhao))
                                {
                                    sb.Append("<td align='center' clss='action'><a href='javascript:void(0);' target=\"mainFrame\" onclick=\"viewsource(" + xuhao + ")\" name='view'>查看</a>|<a href='javascript:void(0);'   onclick=\"editsource(" + xuhao + ")\" target=\"mainFrame\" name='eidt'>编辑</a>|<a href='javascript:void(0);'  onclick=\"deletesource(" + xuhao + ")\" name='delete'>删除</a></td>");
                                }
                                else
                                {
                                    sb.Append("<td></td>");
                                }
                            }
                        }
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</tbody>");
                sb.Append("</table>");
                this.divvalue = sb.ToString();
                // This shows the number of rows fetched across all pages, not the size of the
                // current page.
                this.litAllCount.Text = dt.Rows.Count.ToString();
                this.btn.Visible = true;
            #endregion
        }
        else
        {
            // With no rows fetched, a placeholder message replaces the table and the button bar is
            // hidden.
            divvalue = "<div style='width:100%;text-align:center; height:80px; font-size:20px;'>暂时没有数据！</div>";
            btn.Visible = false;
        }
    }
    #endregion

    #region 添加页面跳转(addBtn_Click)
    /// <summary>
    /// 添加页面跳转
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void addBtn_Click(object sender, EventArgs e)
    {
        // Redirects to Data_Edit.aspx in add mode with id -1, carrying year, table and the source
        // page index through unchanged.
        string table = Request.Params["table"];
        string year = Request.Params["year"];
        string url = "Data_Edit.aspx?year=" + year + "&flag=add&table=" + table + "&url=Data_Edit.aspx&id=-1&pageIndex=" + Request.Params["pageIndex"];
        Response.Redirect(url);
    }
    #endregion

    #region 删除方法(DelData)
    /// <summary>
    /// 删除方法
    /// </summary>
    /// <param name="table">表名</param>
    /// <param name="id">id</param>
    /// <returns></returns>
    [WebMethod]
    public static string DelData(string table, string id)
    {
        // This static page method returns the id itself on success. It returns "err" when
        // CanDelData refuses the table or when delData reports failure.
        if (!CanDelData(table))
        {
            return "err";
        }
        bool flag = new GetEditPermissionDA().delData(table, id);
        if (flag)
        {
            return id;
        }
        else
        {
            return "err";
        }
    }
    #endregion

    #region 返回(goBackBtn_Click)
    /// <summary>
    /// 返回事件
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void goBackBtn_Click(object sender, EventArgs e)
    {
        // Returns to Data_Search.aspx with the page index and year from the current request.
        Response.Redirect("Data_Search.aspx?pageIndex=" + Request.Params["pageIndex"] + "&year=" + Request.Params["year"]);
    }
    #endregion

    #region 翻页算法(btnNextPage_Click)
    /// <summary>
    /// Each paging handler sets litCurrPage and mirrors it into txtCurrPage. It applies the hidden
    /// sort only when both name and direction are set, then rebuilds. getDataList resets a
    /// non-numeric page to 1, so int.Parse here receives digits after a normal rebuild.
    /// </summary>
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
        {
            this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
        }
        getDataList(sqlOrderWhere, string.Empty, infoType);
    }

    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
        {
            this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
        }
        getDataList(sqlOrderWhere, string.Empty, infoType);
    }

    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
        {
            this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
        }
        getDataList(sqlOrderWhere, string.Empty, infoType);
    }
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        // The last page comes from endPage, which the previous rebuild set to the one-based final
        // page.
        this.litCurrPage.Text = this.endPage.Text;
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
        {
            this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
        }
        getDataList(sqlOrderWhere, string.Empty, infoType);
    }

    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        // Goes to the typed page. A non-numeric entry ends up on page 1 inside getDataList, and a
        // number past the end shows no data rows.
        this.litCurrPage.Text = this.txtCurrPage.Value.Trim();
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
        {
            this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
        }
        getDataList(sqlOrderWhere, string.Empty, infoType);
    }
    protected void btnSeach_Click(object sender, EventArgs e)
    {
        // A search resets to page 1 and rebuilds without any sort.
        this.litCurrPage.Text = "1";
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        getDataList(String.Empty, string.Empty, infoType);
    }
    #endregion

    #region 全部删除按钮(delAllBtn_Click)
    /// <summary>
    /// 全部删除按钮
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void delAllBtn_Click(object sender, EventArgs e)
    {
        Users user = getUser();
        string table = Request.Params["table"];
        // The _Lin choice comes from hidinfoType, not from the session infoType. The rows deleted
        // are everything in dataDelte, meaning all rows last fetched, not just the visible page.
        string tempInfoType = hidinfoType.Value;
        if (tempInfoType == "0")
        {
            table = table + "_Lin";
        }
        bool flag = new GetEditPermissionDA().deletaDatasource(table, dataDelte);
        string Hid_nameL;
        string Hid_PaixuL;
        if (flag)
        {
            Hid_nameL = Hid_name.Value;
            Hid_PaixuL = Hid_Paixu.Value;
            if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
            {
                this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
            }
            getDataList(sqlOrderWhere, string.Empty, infoType);
            // Both outcomes rebuild with the current sort first. The alert script is then written
            // into the response ahead of the page markup.
            Response.Write("<script>alert('全部删除成功！');</script>");
        }
        else
        {
            Hid_nameL = Hid_name.Value;
            Hid_PaixuL = Hid_Paixu.Value;
            if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
            {
                this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
            }
            getDataList(sqlOrderWhere, string.Empty, infoType);
            Response.Write("<script>alert('操作失败！');</script>");
        }
    }
    #endregion

    #region 排序方法(lbOrder_Click)
    /// <summary>
    /// 排序方法
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">方法</param>
    protected void lbOrder_Click(object sender, EventArgs e)
    {
        // Sorting puts 1 in the page box and rebuilds. Hid_name and Hid_Paixu hold the column and
        // direction, and both must be non-empty for the sort to apply.
        this.txtCurrPage.Value = "1";
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
        {
            this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
        }
        getDataList(sqlOrderWhere, string.Empty, infoType);
    }
    #endregion

    #region 全部导出(btnAll_Click)
    /// <summary>
    /// 全部导出(导出的时候需要改名字)
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void btnAll0_Click(object sender, EventArgs e)
    {
        // Exports the table to Excel. It looks up the template number and name, prepares the
        // download folder, fetches rows for each block listed by getTableInfoByTableName and
        // replaces stored department ids with names for some tables. It then fills the template
        // through ExportExcelData and sends the file. Any exception ends as an alert.
        try
        {
            string table = Request.Params["table"];
            string sheetName = new GetEditPermissionDA().getSheetNamebyTableName(table);
            ImportAndExport dataBll = new ImportAndExport();
            DataTable templTypeDt = dataBll.getListByBiaodan(table.ToString());//获取编号模板
            string biaoHao = string.Empty;
            string tableName = string.Empty;
            string templName = string.Empty;
            if (templTypeDt.Rows.Count > 0)
            {
                // The name is built as "A" plus 编号 with dots turned to dashes, then a space and
                // tablename. For example, 编号 3.2 with tablename X gives "A3-2 X". With no template
                // row, all three values stay empty.
                biaoHao = "A" + templTypeDt.Rows[0]["编号"].ToString().Replace(".", "-");
                tableName = templTypeDt.Rows[0]["tablename"].ToString();
                templName = biaoHao + " " + tableName;
            }

            string rootPath = this.Server.MapPath("../").ToString();
            string virtualPath = "/ExcelTemplate/Down/";
            if (!Directory.Exists(Server.MapPath(virtualPath)))
            {
                Directory.CreateDirectory(Server.MapPath(virtualPath));
            }
            // The folder is created if missing, so WinZipHelper.DeleteDirectory always receives an
            // existing path before the new file is produced.
            WinZipHelper.DeleteDirectory(Server.MapPath(virtualPath));
            string loginName = getUser().LoginName;//获取当前登陆用户
            string schoolCode = dataBll.getCurrentSchool();
            if (schoolCode == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }
            // The school value is split on a comma into the school code and the value used as the
            // 学年 filter. A value without a comma throws here, and the catch below turns that into
            // an alert.
            string usrStr = schoolCode;
            string schoolcode = usrStr.Split(',')[0];
            string UserName = usrStr.Split(',')[1];

            DA_TwoDepartemtBL OrhandleBll = new DA_TwoDepartemtBL();//处级单位，二级院系
            List<ExcelTable> exportPage = new List<ExcelTable>();//导出的数据

            // Each row of dtTemp describes one block of the workbook. It gives the source table in
            // 表单名称 and the start row and cell, RowStartIndex2 and CellStartIndex2, where that
            // block's data is written.
            DataTable dtTemp = dataBll.getTableInfoByTableName(tableName);
            int dtTempCount = dtTemp.Rows.Count;
            for (int i = 0; i < dtTempCount; i++)
            {
                string TableName = dtTemp.Rows[i]["表单名称"].ToString();
                if (infoType == "0")
                {
                    TableName = TableName + "_Lin";
                }
                int rowIndex = int.Parse(dtTemp.Rows[i]["RowStartIndex2"].ToString());
                int CellIndex = int.Parse(dtTemp.Rows[i]["CellStartIndex2"].ToString());
                string oderstr = string.Empty;
                DataTable dt = new DataTable();
                //判断如果是admin导出本学校的
                if (loginName == "sadmin" || loginName == "radmin" || loginName == "admin")
                {
                    // The login names sadmin, radmin and admin export every row for the school and
                    // year.
                    dt = dataBll.getExportData("", TableName, " 学校代码='" + schoolcode + "' and 学年='" + UserName + "'", "admin", "");
                }
                else
                {
                    //如果是管理部门级别的用户导出时需要进行部门权限控制
                    string usertype = getUser().UserType.ToString();
                    // admin2 users with an ErJiYuanxi value are limited to rows whose 录入人 is a
                    // user of the same ErJiYuanxi. Every other user gets only the rows they
                    // entered.
                    if (getUser().UserType == UserTypeEnum.admin2)//判断是否是部门级别人员的权限控制
                    {
                        Users users = getUser();
                        string userInsideDeptName = users.ErJiYuanxi;//系统管理员所属二级院系

                        string tableEditFlag = string.Empty;
                        string order = string.Empty;

                        if (!string.IsNullOrEmpty(userInsideDeptName))//科技二处的管理员
                        {
                            tableEditFlag = " and  录入人 in( select UserID from [user] where ErJiYuanxi='" + users.ErJiYuanxi.Replace("'", "''") + "')";
                        }
                        dt = dataBll.getExportData("", TableName, " 学校代码='" + schoolcode + "' and 学年='" + UserName + "'"+tableEditFlag, "admin", "");
                    }
                    else
                    {
                        dt = dataBll.getExportData("", TableName, " 学校代码='" + schoolcode + "' and 学年='" + UserName + "' and [录入人]='" + getUser().UserID.ToString() + "' ", "user", "");
                    }
                }
                //根据单位部门、二级院系、批准单位（部门）为汉字导出EXCEL
                switch (tableName)
                {
                    // For the listed tables, stored department ids are replaced row by row with
                    // names looked up by id. An id with no match keeps its stored value. 学生社团
                    // converts two columns.
                    case "开设专业":
                        //导出EXCEL时的二级院系
                        for (int u=0;u<dt.Rows.Count;u++)
                        {
                            string twodepartmentID = dt.Rows[u]["所属系部"].ToString();
                            //通过学院名称查询是否存在该院系ID，存在则查询该院系名称
                            DA_TwoDepartemtDA departemtDA = new DA_TwoDepartemtDA();
                            DataSet departmentDt = departemtDA.getDatsetByID(twodepartmentID);
                            if (departmentDt.Tables[0].Rows.Count>0)
                            {
                                //ID转换为汉字
                                dt.Rows[u]["所属系部"] = departmentDt.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "课程设置":
                    case "校内实践基地":
                    case "校外实践基地":
                    case "应届毕业生信息表":
                        //导出EXCEL时的二级院系
                        for (int i1 = 0; i1 < dt.Rows.Count; i1++)
                        {
                            string twodepartmentID1 = dt.Rows[i1]["二级院系名称"].ToString();
                            //通过学院名称查询是否存在该院系ID，存在则查询该院系名称
                            DA_TwoDepartemtDA departemtDA1 = new DA_TwoDepartemtDA();
                            DataSet departmentDt1 = departemtDA1.getDatsetByID(twodepartmentID1);
                            if (departmentDt1.Tables[0].Rows.Count > 0)
                            {
                                //ID转换为汉字
                                dt.Rows[i1]["二级院系名称"] = departmentDt1.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "校内兼课人员基本情况":
                        for (int i2 = 0; i2 < dt.Rows.Count; i2++)
                        {
                            string bumenId2 = dt.Rows[i2]["任职部门"].ToString();
                            DataSet bumenDt = OrhandleBll.getBumenDatsetByID(bumenId2);
                            if (bumenDt.Tables[0].Rows.Count>0)
                            {
                                dt.Rows[i2]["任职部门"] = bumenDt.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "专职教学管理人员基本情况":
                    case "专职学生管理人员基本情况":
                    case "专职招生就业指导人员基本情况":
                        for (int i3 = 0; i3 < dt.Rows.Count; i3++)
                        {
                            string bumenId3 = dt.Rows[i3]["所属部门"].ToString();
                            DataSet bumenDt = OrhandleBll.getBumenDatsetByID(bumenId3);
                            if (bumenDt.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i3]["所属部门"] = bumenDt.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "志愿者":
                    case "红十字会":
                        for (int i4 = 0; i4 < dt.Rows.Count; i4++)
                        {
                            string bumenId4 = dt.Rows[i4]["学校分管部门"].ToString();
                            DataSet bumenDt = OrhandleBll.getBumenDatsetByID(bumenId4);
                            if (bumenDt.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i4]["学校分管部门"] = bumenDt.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "学生社团":
                        for (int i5 = 0; i5 < dt.Rows.Count; i5++)
                        {
                            string bumenId5 = dt.Rows[i5]["登记情况-批准单位（部门）"].ToString();
                            DataSet bumenDt = OrhandleBll.getBumenDatsetByID(bumenId5);
                            if (bumenDt.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i5]["登记情况-批准单位（部门）"] = bumenDt.Tables[0].Rows[0]["部门名称"].ToString();
                            }

                            string bumenId6 = dt.Rows[i5]["学校指导部门"].ToString();
                            DataSet bumenDt1 = OrhandleBll.getBumenDatsetByID(bumenId6);
                            if (bumenDt1.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[i5]["学校指导部门"] = bumenDt1.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    default:
                        break;
                }

                // An empty result gets a column named "0" before it is added, so every block still
                // goes to the export.
                if (dt.Rows.Count > 0 && dt != null)
                {
                    exportPage.Add(new ExcelTable(rowIndex, CellIndex, dt));
                }
                else
                {
                    dt.Columns.Add("0");
                    exportPage.Add(new ExcelTable(rowIndex, CellIndex, dt));
                }
            }
            // Data is filled through ExportExcelData, and the file under /ExcelTemplate/Down/ is
            // sent. When no block exists, or the sheet is A7-6-1招生汇总表, the file under
            // /ExcelTemplate/ is sent instead. Either way the download is named biaoHao plus .xls.
            if (exportPage.Count > 0 && sheetName != "A7-6-1招生汇总表")
            {
                ExcelHelper.ExportExcelData(rootPath, templName, exportPage, tableName);
                string fileUrl = virtualPath + biaoHao + " " + tableName + ".xls";
                string down = biaoHao + ".xls";
                DownLoad down1 = new DownLoad(Page);
                down1.DownLoadFile2(down,fileUrl);
            }
            else
            {
                string fileUrl = "/ExcelTemplate/" + templName + ".xls";//要下载的文件
                DownLoad zip1 = new DownLoad(Page);
                string down=biaoHao + ".xls";
                zip1.DownLoadFile2(down, fileUrl);
            }

        }
        catch (Exception ex)
        {
            // Line breaks are stripped and each backslash becomes three, so that the message can
            // sit inside alert's script string.
            alert(ex.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\\\"));
        }
    }
    #endregion

    #region 获取全部数据(btnlistAll_Click)
    /// <summary>
    /// 获取全部数据
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void btnlistAll_Click(object sender, EventArgs e)
    {
        this.txtCurrPage.Value = "1";
        this.litCurrPage.Text = "1";
        string Hid_nameL = Hid_name.Value;
        string Hid_PaixuL = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(Hid_nameL) && !string.IsNullOrEmpty(Hid_PaixuL))
        {
            this.sqlOrderWhere = Hid_nameL + " " + Hid_PaixuL;
        }
        // Passing "all" makes the page size equal to the row count, so every row lands on page 1.
        // txtPageSize keeps that size for later rebuilds until it is changed.
        getDataList(sqlOrderWhere, "all", infoType);
    }
    #endregion

    #region 改变当前页面每页的行数(txtPageSize_TextChanged)
    /// <summary>
    /// 改变当前页面每页的行数
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void txtPageSize_TextChanged(object sender, EventArgs e)
    {
        // Rebuilds with the size now in txtPageSize on the current page, without the sort.
        getDataList(string.Empty, string.Empty, infoType);
    }
    #endregion

    #region 错误信息列表(error_info_Click)
    /// <summary>
    /// 错误信息列表
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void error_info_Click(object sender, EventArgs e)
    {
        // Switches to the _Lin table. The session value drives getDataList, and the hidden field
        // drives delAllBtn_Click.
        infoType = "0";
        hidinfoType.Value = "0";//保存要显示的值
        getDataList(string.Empty, string.Empty, infoType);
        this.xianshiErrro.InnerHtml = "错误信息列表";
    }
    #endregion

    #region 正常信息列表(normal_info_Click)
    /// <summary>
    /// 正常信息列表
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void normal_info_Click(object sender, EventArgs e)
    {
        // Switches to the base table. Both the session value and the hidden field are updated so
        // that later rebuilds and delete-all agree.
        infoType = "1";
        hidinfoType.Value = "1";//保存要显示的值
        getDataList(string.Empty, string.Empty, infoType);
        this.xianshiErrro.InnerHtml = "正常信息列表";
    }
    #endregion

    #region 审核方法(btShenhe_Click)
    /// <summary>
    /// 审核方法
    /// </summary>
    /// <param name="sender">控件</param>
    /// <param name="e">事件</param>
    protected void btShenhe_Click(object sender, EventArgs e)
    {
        string TableName = Request.Params["table"];
        string textID = txtID.Value;
        string mes = string.Empty;
        int nowyear = DateTime.Now.Year;
        string yearstr = nowyear.ToString();
        string shenheyinruyuanleixing = string.Empty;//审核录入元类型
        // The return URL uses the current calendar year, not the year parameter. The table name is
        // JavaScript-encoded because the URL is placed inside a script string.
        string urlStr = "Data_LookFor.aspx?year=" + yearstr + "&table=" + HttpUtility.JavaScriptStringEncode(TableName) + "&pageIndex=1";//查看完审核之后跳转页面
        TemplateDA templateDA = new TemplateDA();
        shenheyinruyuanleixing = templateDA.getShenHeLeixing(textID, TableName);//获取当前录入元等级
        Users users = getUser();
        //判断权限
        string shenheName = string.Empty;
        string DepName = users.DepName;//部门名称
        string ErJiYuanxi = users.ErJiYuanxi;
        // The review level comes from the user. A DepName gives 一级审核; otherwise an ErJiYuanxi
        // other than "admin" gives 二级审核; otherwise the level is 管理员审核.
        if (!string.IsNullOrEmpty(DepName))
        {
            shenheName = "一级审核";//处级单位
        }
        else if (!string.IsNullOrEmpty(ErJiYuanxi) && ErJiYuanxi != "admin")
        {
            shenheName = "二级审核";//科技二处人员
        }
        else
        {
            shenheName = "管理员审核";//管理员用户
        }
        // The rows last fetched, held in dataDelte and covering all pages, are passed to
        // UpdateTableShenheByTableName with the user name and the level.
        bool b = templateDA.UpdateTableShenheByTableName(TableName, users.UserName, shenheName, dataDelte);
        if (b)
        {
            mes = "审核成功!";
        }
        else
        {
            mes = "审核失败!";
        }
        // Writes an alert followed by a redirect script instead of rebuilding the grid, so the
        // browser reloads Data_LookFor.aspx at page 1.
        Response.Write("<script>alert('" + mes + "!');window.location.href='" + urlStr + "'</script>");
    }
    #endregion
}
