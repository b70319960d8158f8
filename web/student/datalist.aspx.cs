/*
 * Code-behind for a page that shows the rows of one data-collection table, picked by the "table"
 * and "year" query parameters, as a paged, sortable HTML grid with search, Excel import, Excel
 * export and delete actions. Most handlers end by calling InitData, which sets button visibility
 * from the user, the school flag, the year and the table's configuration, then loads the rows,
 * pages them and writes the grid HTML into tableContainer. State between postbacks lives in server
 * controls: litCurrPage holds the page, Hid_name and Hid_Paixu hold the sort, and hidinfoType
 * chooses between the normal list ("1") and the import-error list ("0"), which is kept in tables
 * with a "_Lin" suffix. Imports read Excel regions described by template rows, turn them into SQL
 * statements and run them together in one batch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using log4net;
using LANBEREX.Common;
using System.IO;
using System.Collections.Generic;
public partial class student_datalist : BasePage
{
    /// <summary>
    /// Sort text in the form "column direction", built from Hid_name and Hid_Paixu by the paging
    /// and ordering handlers; it starts empty on every request, so a handler that does not build it
    /// passes no order.
    /// </summary>
    private string sqlOrderWhere = string.Empty;
    /// <summary>
    /// Set in InitData to the accepted order text; any header whose column name occurs in it is
    /// drawn in red to mark the sort column.
    /// </summary>
    private string tableZiduan = string.Empty;
    /// <summary>
    /// Holds the "表单名称" of the template region that ReadExceldata read last; ExcelImportTable
    /// passes it to truncatetalbeFirst right after that read, so it names the region being
    /// imported.
    /// </summary>
    private string truncateTable = string.Empty;
    /// <summary>
    /// Copy of the "table" query parameter, set only on the first request.
    /// </summary>
    protected string htmltable = string.Empty;
    /// <summary>
    /// ID of the current user, refreshed by each InitData call.
    /// </summary>
    protected string deuserid = string.Empty;
    /// <summary>
    /// "1" shows normal rows and "0" the error rows of the "_Lin" table; it is set to "1" on the
    /// first request and read back from hidinfoType on every postback before any event handler
    /// runs.
    /// </summary>
    protected string infoType = string.Empty;
    protected string displaycolum = "";

    /// <summary>
    /// 基本信息读取sql
    /// </summary>
    protected string userbaseinfo = string.Empty;
    /// <summary>
    /// 控制按钮
    /// </summary>
    protected string toexamine0 = string.Empty;
     /// <summary>
    /// 控制按钮
    /// </summary>
    protected string toexamine1 = string.Empty;
     /// <summary>
    /// 控制按钮
    /// </summary>
    protected string toexamine2 = string.Empty;
     /// <summary>
    /// 控制按钮
    /// </summary>
    protected string toexamine3 = string.Empty;
     /// <summary>
    /// 控制按钮
    /// </summary>
    protected string toexamine4 = string.Empty;
    /// <summary>
    /// On the first request this renders page 1 of the normal list with no ordering; on postbacks
    /// it only restores infoType and leaves rendering to the event handlers that call InitData.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GetEditPermissionDA getEditPermissionDA = new GetEditPermissionDA();
            string table = Request.Params["table"];
            htmltable = table;
            infoType = "1";
            this.InitData("", "", infoType);
        }
        else
        {
            infoType = hidinfoType.Value;
        }
    }

    /// <summary>
    /// Rebuilds the whole grid. Orderwhere is sort text such as "姓名 desc" and is used only when
    /// IsSafeOrder accepts it; a non-empty allOr puts every row on one page. The infotype argument
    /// only chooses the list label and hidinfoType at the end, while the table read depends on the
    /// infoType field. A later style assignment on a control replaces an earlier one, so the order
    /// of the blocks below decides which buttons stay visible.
    /// </summary>
    protected void InitData(string Orderwhere, string allOr, string infotype)
    {
        Users user = base.getUser();
        // For the "radmin" account the add, copy, edit and delete buttons are hidden here; the
        // per-user row check further down can still set addBtn and Button1 back to display:block.
        if (user.LoginName == "radmin" )
        {
            sadmin_r.Attributes.Add("style", "display:none;");

            DelAllBtn.Attributes.Add("style", "display:none;");
            Button1.Attributes.Add("style", "display:none;");
            addBtn.Attributes.Add("style", "display:none;");
            EditBtn.Attributes.Add("style", "display:none;");
            batchdelete.Attributes.Add("style", "display:none;");
        }

        deuserid = user.UserID.ToString();
        // The "year" query parameter must be present: it is trimmed in the comparison below and
        // quoted into the summary query.
        string year = Request.Params["year"];           
        txtYear.Value = year;
        string currentyear = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL().Get_CurrentInfo().currentYear;
        // The school edit flag is lower-cased. When it is "r", or the requested year is not the
        // current year, users without IsAppoint lose the add, edit, copy and delete buttons, and
        // appointed users keep them.
        txtEditAble.Value = new GetEditPermissionDA().getSchoolEditFlag(user.SchoolID).ToLower();    
        if (txtEditAble.Value == "r" || currentyear.Trim() != year.Trim())
        {
            if (!user.IsAppoint)
            {
                addBtn.Attributes.Add("style", "display:none");
                EditBtn.Attributes.Add("style", "display:none");
                Button1.Attributes.Add("style", "display:none");
                DelAllBtn.Attributes.Add("style", "display:none");
                this.batchdelete.Attributes.Add("style", "display:none");
            }           
        }
        // An empty flag also hides the tou1 and tou2 controls.
        if (txtEditAble.Value == "")
        {
            tou1.Visible = false;
            tou2.Visible = false;
        }
        
        string table = Request.Params["table"];
        GetEditPermissionDA getEditPermissionDA = new GetEditPermissionDA();
        string ReapeatName = getEditPermissionDA.getIsMultirowTable(table);//查看是否存在重复列
        string username2 = getEditPermissionDA.getISRowUserTable(table);//查看是否录入人 0否1是

        // Tables whose rows are custom categories get their own labels on the edit, add and copy
        // buttons, and the four teacher tables lose the copy button; other tables keep the labels
        // from the markup.
        switch (table)
        {
            case "经费收入学费收入": EditBtn.Value = "编辑"; addBtn.Text = "添加自定义学生类别"; Button1.Value = "复制已定义学生类别"; break;
            case "经费支出教学改革及研究": EditBtn.Value = "编辑"; addBtn.Text = "添加自定义项目名称"; Button1.Value = "复制添加已定义项目名称"; break;
            case "经费支出师资建设": EditBtn.Value = "编辑"; addBtn.Text = "添加自定义项目名称"; Button1.Value = "复制添加已定义项目名称"; break;
            case "奖助学情况": EditBtn.Value = "编辑"; Button1.Value = "复制添加已定义项目子类"; addBtn.Text = "添加项目自定义类别"; break;
            case "质量工程": EditBtn.Value = "编辑"; Button1.Value = "复制添加已定义项目子类"; addBtn.Text = "添加项目自定义类别"; break;
            case "学生获奖情况": EditBtn.Value = "编辑"; addBtn.Text = "添加项目自定义类别"; Button1.Value = "复制添加已定义项目子类"; break;
            case "校内专任教师基本情况": Button1.Attributes.Add("style", "display:none"); break;
            case "校内兼课人员基本情况": Button1.Attributes.Add("style", "display:none"); break;
            case "校外兼职教师基本情况": Button1.Attributes.Add("style", "display:none"); break;
            case "校外兼课教师基本情况": Button1.Attributes.Add("style", "display:none"); break;
        }
        // For these tables hiddisplaycolum is set to "no" for the client page; "复转军人及退役士兵情况" also
        // runs excu113Set on every render.
        switch (table) //统计行
        {
            case "经费支出基本信息": hiddisplaycolum.Value = "no"; break;
            case "复转军人及退役士兵情况": hiddisplaycolum.Value = "no"; getEditPermissionDA.excu113Set(); break;
            case "在校生就业情况": hiddisplaycolum.Value = "no"; break;
            case "在校学生的地区与户口所在地及民族等情况": hiddisplaycolum.Value = "no"; break;
            case "企业专业带头人": hiddisplaycolum.Value = "no"; break;
            case "招生计划": hiddisplaycolum.Value = "no"; break;
            case "现代学徒制": hiddisplaycolum.Value = "no"; break;
            case "校办企业情况": hiddisplaycolum.Value = "no"; break;
            case "补充2017年9月后开设专业": hiddisplaycolum.Value = "no"; break;
        }
        string sheetName = getEditPermissionDA.getSNbyTableName2(table);//获取表名
        int hezhicount = 0;
        if (ReapeatName.Equals("0"))//表示可重复（如企业账务数据）每个机构也可以填写多条记录
        {
            // In a per-user table, a user who already has rows gets the copy and add buttons set
            // to display:block, which overrides the earlier hiding by the "radmin" and year
            // checks; the review and configuration checks below can still hide them.
            if (username2 == "1")//判断是否录入人 1是0否
            {
                hezhicount = getEditPermissionDA.getCountIsEditTableByUser(table, getUser().UserID.ToString());
                if (hezhicount > 0)
                {
                    Button1.Attributes.Add("style", "display:block;float:left;");
                    addBtn.Attributes.Add("style", "display:block;float:left;");
                }
            }
            else
            {
                // In a shared table, a first row filled in by anyone hides the copy and add
                // buttons; an empty table removes their style completely, which also undoes any
                // earlier hiding.
                hezhicount = getEditPermissionDA.getCountIsEditTable(table);
                if (hezhicount > 0)//判断表是否已经填了数据
                {
                    Button1.Attributes.Add("style", "display:none");
                    addBtn.Attributes.Add("style", "display:none");
                }
                else
                {
                    Button1.Attributes.Remove("style");
                    addBtn.Attributes.Remove("style");
                }
            }
        }
        //数据报送前审核状态判断部分
        TemplateDA tDA = new TemplateDA();
        // Any positive count hides every button that changes data, including both imports and
        // batch delete.
        int countshenhe = tDA.GetShenhezhuangtaiByTableName(table);
        if (countshenhe > 0)
        {
            Button1.Attributes.Add("style", "display:none");
            addBtn.Attributes.Add("style", "display:none");
            EditBtn.Attributes.Add("style", "display:none");
            DelAllBtn.Attributes.Add("style", "display:none");
            btnAll.Attributes.Add("style", "display:none");
            BatchImportBtn.Attributes.Add("style", "display:none");
            this.batchdelete.Attributes.Add("style", "display:none");

        }

        DA_BaseManagerDA info = new DA_BaseManagerDA();
        // Reads this table's form configuration row: the five toexamine flags, the userbaseinfo
        // text used by the page, and 读取数据sql, which is kept in hiduserinfosql.
        System.Data.DataSet po = info.Get_DaForminfobytablename(table);
        if (po.Tables[0].Rows.Count > 0 && po != null)
        {
            toexamine0 = po.Tables[0].Rows[0]["toexamine0"].ToString();
            toexamine1 = po.Tables[0].Rows[0]["toexamine1"].ToString();
            toexamine2 = po.Tables[0].Rows[0]["toexamine2"].ToString();
            toexamine3 = po.Tables[0].Rows[0]["toexamine3"].ToString();
            toexamine4 = po.Tables[0].Rows[0]["toexamine4"].ToString();
            userbaseinfo = po.Tables[0].Rows[0]["读取基本数据"].ToString();
            this.hiduserinfosql.Value = po.Tables[0].Rows[0]["读取数据sql"].ToString();
        }
        // Each empty toexamine flag hides one group: 0 hides copy and add, 1 view, 2 edit, 3 batch
        // import and btnAll, 4 delete all and batch delete. The fields start empty, so with no
        // configuration row every one of these groups is hidden.
        if (string.IsNullOrEmpty(toexamine0))
        {
            Button1.Attributes.Add("style", "display:none");
            addBtn.Attributes.Add("style", "display:none");
        }
        if (string.IsNullOrEmpty(toexamine1))
        {
            ViewBtn.Attributes.Add("style", "display:none");
        }
        if (string.IsNullOrEmpty(toexamine2))
        {
            EditBtn.Attributes.Add("style", "display:none");
        }
        if (string.IsNullOrEmpty(toexamine3))
        {
            BatchImportBtn.Attributes.Add("style", "display:none");
            btnAll.Attributes.Add("style", "display:none"); 
        }
        if (string.IsNullOrEmpty(toexamine4))
        {
            DelAllBtn.Attributes.Add("style", "display:none");
            this.batchdelete.Attributes.Add("style", "display:none");
        }

        tableNameLable.Text = sheetName;
        txtTable.Value = table;
        // "1=1" keeps all rows. A search term other than the placeholder "请输入关键字" becomes a LIKE
        // on the field chosen in selField, with single quotes doubled; for example the field 姓名
        // and the term "abc" give [姓名] like '%abc%'.
        string where = "1=1";
        if (txtSeachData.Text.Trim() != "" && txtSeachData.Text.Trim() != "请输入关键字")
        {
            where = "[" + selField.SelectedValue + "] like  '%" + txtSeachData.Text.Replace("'", "''") + "%' ";
        }

        bool flag = false;  //判断table是否存在总计列；

        string Permission=string.Empty;
        // Admin accounts pass "admin", so the data query is not limited to one user; everyone else
        // passes their own user ID.
        if (user.LoginName == "sadmin" || user.LoginName == "radmin" )
        {
            Permission = "admin";
        }
        else
        {
             Permission = user.UserID.ToString();
        }
        string finalTable = string.Empty;
        if (!string.IsNullOrEmpty(Orderwhere) && IsSafeOrder(Orderwhere))
        {
              finalTable = table +"@" + table +"." +Orderwhere;
              tableZiduan =Orderwhere;
        }
        else
        {
              finalTable = table;
        }
        
        // The search dropdown gets its fields from the table's template, looked up after quotes
        // and "--" are removed from the name; rows whose first column is "验证" are taken out of the
        // choices.
        System.Data.DataTable Ziduanlie = getEditPermissionDA.getTableField(table.Replace("'", "").Replace("--", ""));//筛选时绑定字段
        for (int n = 0; n < Ziduanlie.Rows.Count; n++)
        {
            string tablez = Ziduanlie.Rows[n][0].ToString();
            if (tablez == "验证")
            { Ziduanlie.Rows[n].Delete(); }
        }

        // Each item shows itemname and carries template as its value; the search filter above puts
        // that value in brackets as the column name.
        selField.DataTextField = "itemname";
        selField.DataValueField = "template";
        selField.DataSource = Ziduanlie;
        selField.DataBind();

        // The error list reads the "_Lin" copy of the table and offers no review fields; the
        // normal list adds the three review columns to the search choices, and both lists add
        // "录入人".
        if (infoType == "0")
        {
            finalTable = finalTable + "_Lin";
        }
        else
        {
            selField.Items.Add(new ListItem("审核人", "审核人"));
            selField.Items.Add(new ListItem("审核状态", "审核状态"));
            selField.Items.Add(new ListItem("审核类型", "审核类型"));
        }
        selField.Items.Add(new ListItem("录入人", "录入人"));
        System.Data.DataTable dt = getEditPermissionDA.getDataBySchoolAndTableName(user.SchoolID, finalTable, Permission, year, where);
        finalTable = finalTable.Replace("_Lin", "").ToString();
        // litCurrPage counts pages from 1 on screen; pageIndex counts from 0 for the paging loop
        // below.
        int pageIndex = Convert.ToInt32(this.litCurrPage.Text) - 1; //获取待显示的页码数  
        // These three columns must be in the result, because DataColumnCollection.Remove throws
        // when a column is missing; they are never shown in the grid.
        dt.Columns.Remove("学校代码");//删除不必要的字段
        dt.Columns.Remove("二级院系");
        dt.Columns.Remove("学年");
        // Has the same columns and no rows. It receives the optional summary row first, then only
        // the rows of the current page.
        System.Data.DataTable objPDS = dt.Clone();

        //获取统计sql
        string sqlWhere = string.Empty;
        // Non-admin users get a summary over their own rows only.
        if (user.LoginName == "sadmin" || user.LoginName == "radmin" )
        {
            sqlWhere = " ";
        }
        else
        {
            sqlWhere = " and (录入人='" + user.UserID.ToString() + "')";
        }
        //获取统计行
        System.Data.DataTable tj =getEditPermissionDA.getTableCount(table, " [学年]='" + year.Replace("'", "''") + "' " + sqlWhere);
        if (tj != null)
        {
            flag = true;
            System.Data.DataRow objRow = objPDS.NewRow();
            for (int j = 0; j < objPDS.Columns.Count; j++)
            {
                if (tj.Rows.Count > 0 && tj.Columns.IndexOf(objPDS.Columns[j].ColumnName) > -1 && objPDS.Columns[j].ColumnName.Trim() != "序号")
                    objRow[objPDS.Columns[j].ColumnName] = tj.Rows[0][objPDS.Columns[j].ColumnName].ToString();
            }
            objPDS.Rows.Add(objRow);
        }
        int m = 0;
        int pageCount = 0;                                                //获取拟显示的总数据
        // The page size is chosen in this order: all rows when allOr is set, then the page-size
        // box, then the "pageSize" configuration value, which is written back to the box.
        // int.Parse throws on text that is not a number.
        if (!string.IsNullOrEmpty(allOr))
        {
            pageCount = dt.Rows.Count;
        }
        else if (!string.IsNullOrEmpty(txtPageSize.Text))
        {
            pageCount = int.Parse(txtPageSize.Text);
        }
        else
        {
            pageCount = int.Parse(Utils.getConfigValue("pageSize"));
            txtPageSize.Text = pageCount.ToString();
        }
        // A stored resolution below 700 forces 15 rows per page unless all rows were requested.
        if (string.IsNullOrEmpty(allOr) && Session["Resolution"] != null && Session["Resolution"].ToString() != "" && int.Parse(Session["Resolution"].ToString()) < 700)
        {
            pageCount = 15;
        }

        // m is the page of row i and goes up by one every pageCount rows; only rows on page
        // pageIndex are copied. With 45 rows and a size of 20, m becomes 1 at row 20 and 2 at row
        // 40, the second page copies rows 20 to 39, and endPage shows 3. No rows gives one page. A
        // page size of 0 makes the modulo throw as soon as there is a second row.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            if (i != 0 && i % pageCount == 0)           //记录总数除以页面数加一获取最大页数
            {
                m++;
            }
            if (m == pageIndex)
            {
                DataRow objRow = objPDS.NewRow();
                for (int j = 0; j < objPDS.Columns.Count; j++)
                {
                    objRow[j] = dt.Rows[i][j];
                }
                objPDS.Rows.Add(objRow);
            }
        }
        // All four navigation buttons are shown first. Then first and previous are hidden on the
        // first page, and next and last on the final page; a requested page past the end copies no
        // rows and hides neither pair.
        this.btnPerPage.Visible = true;
        this.btnNextPage.Visible = true;
        this.btnFirstPage.Visible = true;
        this.btnLastPage.Visible = true;
        this.endPage.Text = (m + 1).ToString(); //最大页数
        if (pageIndex == 0)
        {
            this.btnFirstPage.Visible = false;
            this.btnPerPage.Visible = false;
        }
        if (pageIndex == m)               //判断是否为最后一页
        {
            this.btnNextPage.Visible = false;
            this.btnLastPage.Visible = false;
        }

        // Rows of TableField and TitileWidth give a minimum header width for each column.
        System.Data.DataTable numField = null;
        numField = getEditPermissionDA.getTableNumField(table);

        StringBuilder objSB = new StringBuilder();
        string title = string.Empty;
        objSB.Append("<table id='datalist' border='1' class='table1' style='min-width:100%;' align='center' cellpadding='0' cellspacing='0'>");
        objSB.Append("<thead>");
        string TableWidth = getEditPermissionDA.getTableWidthbyTableName("OrderWidth", table);//获得排序字段宽度
        if (!string.IsNullOrEmpty(TableWidth))
        {
            TableWidth = "min-width:" + TableWidth + "px;";
        }
        // The first header holds the select-all checkbox and the "序号" sort link, which is drawn in
        // red when the current order text contains "序号".
        if (!string.IsNullOrEmpty(tableZiduan))
        {

            if (tableZiduan.Contains("序号"))
            {
                objSB.Append("<th  align='center' style='background:#f3f3f3;" + TableWidth + "'><input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\"><a style='color:red;' href=\"javascript:showOrder('序号')\">序号</a></th>");
            }
            else
            {
                objSB.Append("<th  align='center' style='background:#f3f3f3;" + TableWidth + "'><input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\"><a href=\"javascript:showOrder('序号')\">序号</a></th>");
            }
        }
        else
        {
            objSB.Append("<th  align='center' style='background:#f3f3f3;" + TableWidth + "'><input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\"><a href=\"javascript:showOrder('序号')\">序号</a></th>");
        }
        // Position of "序号" in the page table; the body loop skips that column because the first
        // cell already shows the row number.
        int indexpox = objPDS.Columns.IndexOf("序号");
        int Columucount = objPDS.Columns.Count;
        int ColumuNum = 0;

        for (int i = 0; i < Columucount; i++)
        {
            // "序号", "角色" and "编号" get no header; ColumuNum counts the headers that are drawn and
            // is stored in hidColumu for the client.
            if (objPDS.Columns[i].ColumnName != "序号" && objPDS.Columns[i].ColumnName != "角色" && objPDS.Columns[i].ColumnName != "编号")
            {
                string numTitleWidth = "";
                for (int j = 0; j < numField.Rows.Count; j++)
                {
                    if (numField.Rows[j]["TableField"].ToString().Trim() == objPDS.Columns[i].ColumnName.Trim())
                    {
                        numTitleWidth = "min-width:" + numField.Rows[j]["TitileWidth"].ToString().Trim() + "px;";
                        break;
                    }
                }
                ColumuNum++;
                string tablezidwnmae = objPDS.Columns[i].ColumnName.ToString();
                // The header caption comes from the template, looked up with "View_" removed from
                // the table name; if the lookup finds nothing, the column name is used.
                string str1 = new TemplateDA().gettableTableFieldName(table.Replace("View_", ""), tablezidwnmae);
                string stra = string.Empty;
                if (!string.IsNullOrEmpty(str1) )
                {
                    stra = str1.ToString().Trim();
                }
                else
                {
                    stra = objPDS.Columns[i].ColumnName.ToString().Trim();
                }
                // Width rules, each overriding the ones before it: the numField width, then the
                // configured UserWidth for "录入人", then a fixed 60px for the two review columns,
                // and 80px when nothing matched.
                if (stra == "录入人")
                {
                    string UserWidth = getEditPermissionDA.getTableWidthbyTableName("UserWidth", table);//获得录入人宽度
                    if (!string.IsNullOrEmpty(UserWidth))
                    {
                        numTitleWidth = "min-width:" + UserWidth + "px;";
                    }
                }
                if (stra == "审核类型" || stra == "审核状态")
                {
                    numTitleWidth = "min-width:60px;";
                }

                if (string.IsNullOrEmpty(numTitleWidth))
                {
                    numTitleWidth = "min-width:80px;";
                }
                // "Yanzheng" in a caption is shown as "错误提示", and asterisks are removed.
                stra = stra.Replace("Yanzheng", "错误提示");
                stra = stra.Replace("*", "");
                if (!string.IsNullOrEmpty(tableZiduan))
                {
                    // The sort column is found by substring, so any column whose name occurs in
                    // the order text is highlighted; ordering on "学生姓名" would also mark a column
                    // named "姓名".
                    if (tableZiduan.Contains(tablezidwnmae))
                    {
                        objSB.Append("<th  align='center' style='background:#f3f3f3;" + numTitleWidth + "'><a style='color:red;' href=\"javascript:showOrder('" + tablezidwnmae + "')\">" + stra + "</a></th>");
                    }
                    else
                    {
                        objSB.Append("<th  align='center' style='background:#f3f3f3;" + numTitleWidth + "'><a href=\"javascript:showOrder('" + tablezidwnmae + "')\">" + stra + "</a></th>");
                    }
                }
                else
                {
                    objSB.Append("<th  align='center' style='background:#f3f3f3;" + numTitleWidth + "'><a href=\"javascript:showOrder('" + tablezidwnmae + "')\">" + stra + "</a></th>");
                }
            }

        }
        this.hidColumu.Value = ColumuNum.ToString();
        objSB.Append("</thead>");
        objSB.Append("<tbody>");
        // Each row's tr carries the escaped "序号" as id, the "审核类型" value as SHLX and "录入人" as name
        // for client scripts; "录入人" must be a column here, since it is read outside the try.
        for (int i = 0; i < objPDS.Rows.Count; i++)
        {
            string xuhaoids = string.Empty;
            string UserName = string.Empty;
            // A missing "序号" or "审核类型" column throws here; the exception is swallowed and the
            // value stays empty.
            try
            {
                xuhaoids = HttpUtility.HtmlEncode(objPDS.Rows[i]["序号"].ToString());
                UserName = HttpUtility.HtmlEncode(objPDS.Rows[i]["审核类型"].ToString());
            }
            catch (Exception ex) { }
            // Ids in the error list end with "_Lin", which tells DelData to delete from the "_Lin"
            // table.
            if (infoType == "0")
            {
                xuhaoids = xuhaoids + "_Lin";
            }
            // Even and odd rows get the same attributes; the only difference is that in the error
            // list the summary row at index 0 is rendered hidden.
            if (i % 2 == 0)
            {
                if (infoType == "0" && i == 0 && flag != false)
                {
                    objSB.Append("<tr SHLX='" + UserName + "' name='" + HttpUtility.HtmlEncode(objPDS.Rows[i]["录入人"].ToString()) + "'  style='display:none;text-align:center;' id='" + xuhaoids + "' >");
                }
                else
                {
                    objSB.Append("<tr SHLX='" + UserName + "' name='" + HttpUtility.HtmlEncode(objPDS.Rows[i]["录入人"].ToString()) + "'  style='text-align:center;' id='" + xuhaoids + "' >");
                }

            }
            else
            {
                objSB.Append("<tr  SHLX='" + UserName + "' style='text-align:center;' id='" + xuhaoids + "' name='" + HttpUtility.HtmlEncode(objPDS.Rows[i]["录入人"].ToString()) + "'>");
            }

            // With a summary row, row 0 shows "统计" with no checkbox and data rows are numbered
            // from 1 at i = 1; without one, each row shows i + 1. Each checkbox value is the row
            // id.
            if (flag == true && i != 0) objSB.Append("<td align='center'> <input type=\"checkbox\" name=\"selectbox\" value=\"" + xuhaoids + "\">" + i + "</td>");
            else if (flag == true) objSB.Append("<td align='center'> 统计</td>");
            else objSB.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + xuhaoids + "\">" + (i + 1) + "</td>");
            for (int j = 0; j < Columucount; j++)
            {
                if (indexpox != j)
                {
                    // A stored value of "-1" is shown as an empty cell.
                    if ("-1".Equals(objPDS.Rows[i][j].ToString()))
                    {
                        objSB.Append("<td align='center'></td>");
                    }
                    else
                    {
                        string farge = string.Empty;
                        string title1 = objPDS.Rows[i][j].ToString();
                        // Cells whose text contains "不能为空" get a red background.
                        if (title1.Contains("不能为空"))
                        {
                            farge = "style=\"background:red;\"";
                        }
                        // Display text is cut when its Utils.GetStringLength is greater than that
                        // of the column name. The limit is doubled in tables with at most ten
                        // columns, and the text is cut to that many characters plus "...". For
                        // example, a limit of 4 with 8 columns becomes 8, and a 12-character value
                        // shows its first 8 characters followed by "...".
                        int length = Utils.GetStringLength(objPDS.Columns[j].ColumnName);
                        if (Utils.GetStringLength(title1) > length)
                        {
                            if (Columucount <= 10) 
                                length=length*2;
                            if (length <= title1.Length)
                                title1 = title1.Substring(0, length) + "...";
                            else
                                length = title1.Length;
                        }
                        // k repeats the row number shown in the first cell and is used in the
                        // popup heading.
                        int k = i;
                        if (!flag) k = i + 1;
                        // "角色" and "编号" cells are skipped so the cells line up with the headers.
                        if (objPDS.Columns[j].ColumnName != "角色" && objPDS.Columns[j].ColumnName != "编号")
                        {
                            // The title tooltip holds the full value, with single quotes turned
                            // into "‘". Clicking the shortened text calls hs.htmlExpand, which
                            // shows the full value kept in the highslide-maincontent div.
                            objSB.Append("<td align='center' title='" + HttpUtility.HtmlEncode(objPDS.Rows[i][j].ToString().Replace("'", "‘")) + "' " + farge + ">");
                            objSB.Append("<div>" +
                               "<span onclick=\"return hs.htmlExpand(this, { headingText:'序号为【" + (k) + "】的 " + ((objPDS.Columns[j].ColumnName)) + " 值为：'})\" style=\"cursor:pointer\">" +
                               HttpUtility.HtmlEncode(title1) + "</span><div  class='highslide-maincontent'>" +
                               HttpUtility.HtmlEncode(objPDS.Rows[i][j].ToString()) +
                               "</div> </div></td>");
                        }
                    }
                }
            }
            objSB.Append("</tr>");
        }
        objSB.Append("</tbody>");
        objSB.Append("</table>");
        // litAllCount shows every row returned across all pages, not counting the summary row.
        this.tableContainer.InnerHtml = objSB.ToString();
        this.litAllCount.Text = dt.Rows.Count.ToString();
        this.litAllCount.Text = dt.Rows.Count.ToString();
        // hidinfoType is what Page_Load reads back as infoType on the next postback.
        if (infotype == "0")
        {
            infotype = "0";
            this.hidinfoType.Value = "0";
            this.xianshiErrro.InnerHtml = "错误信息列表";
        }
        else
        {
            infotype = "1";
            this.hidinfoType.Value = "1";
            this.xianshiErrro.InnerHtml = "正常信息列表";
        }
    }
    //增加 跳转
    protected void addBtn_Click(object sender, EventArgs e)
    {
        // Passes "js", "table" and "year" through unchanged to the entry form in add mode, with id
        // -1 and datalist.aspx as the return page.
        string js = Request.Params["js"];           //二级院系
        string table = Request.Params["table"];     //表格单
        string year = Request.Params["year"];       //年份
        string url = "DA_InfoCollect.aspx?year=" + year + "&flag=add&table=" + table + "&js=" + js + "&url=datalist.aspx&id=-1";
        Response.Redirect(url);                     //跳转
    }
    //返回
    protected void goBackBtn_Click(object sender, EventArgs e)
    {
        string js = Request.Params["js"];           //二级院系
        string year = Request.Params["year"];       //年份
        // Goes back to the list without a "table" parameter.
        string url = "datalist.aspx?" + "year=" + year + "&js=" + js;
        Response.Redirect(url);                     //跳转
    }
    //删除
    [System.Web.Services.WebMethod()]
    public static string DelData(string table, string id)
    {
        // CanDelData runs before anything is deleted; if it returns false, the method returns
        // "err".
        if (!CanDelData(table))
        {
            return "err";
        }
        // Ids from the error list end in "_Lin", which InitData adds; here the suffix moves from
        // the id to the table. For example, id "12_Lin" on table "T" deletes id "12" from "T_Lin".
        if (id.Contains("_Lin"))
        {
            id = id.Replace("_Lin", "");
            table = table + "_Lin";
        }
        bool b = new GetEditPermissionDA().delData(table, id);
        // The client gets the deleted id back on success and "err" otherwise.
        if (b)
        {
            return id;
        }
        else
        {
            return "err";
        }
    }
    //导入
    protected void BatchImportBtn_Click(object sender, EventArgs e)
    {
        string table = Request.Params["table"];
        // Overwrite import with repete "1". Non-repeatable tables pass "0" as biaodanleixing,
        // which keeps only the first statement generated; repeatable tables pass "1".
        string ReapeatName = new GetEditPermissionDA().getIsMultirowTable(table);//查看是否存在重复列
        if (ReapeatName.Equals("0"))
        {
           int   hezhicount = new GetEditPermissionDA().getCountIsEditTable(table);
           if (hezhicount > 0)//判断表是否已经填了数据
           { ExcelImportTable("1","0"); }
           else
           { ExcelImportTable("1","0"); }
        }
        else
        {
            ExcelImportTable("1","1");
        }
    }
    //导入复盖1 新增2
    private void ExcelImportTable(string repete,string biaodanleixing)
    {
        // Each template row describes one region of the uploaded workbook and the form it fills.
        // Every region is turned into SQL statements, and all statements run together at the end.
        // A read-only current school stops the import before any file is written.
        CurrentSchool currentSchool = new DA_BaseManagerBL().Get_CurrentInfo();
        ImportAndExport iae = new ImportAndExport();
        List<ExcelTable> arrayEx = new List<ExcelTable>();
        if (currentSchool.readOnly == "r")
        {
            base.alert("数据被管理员冻结，暂时不能导入数据!");
            return;
        }
        // Uploads are saved under ExcelTemplate/Upload, one folder above this page; the folder is
        // created if needed and deleted as a whole once all regions have been read.
        string path = Server.MapPath("../") + "ExcelTemplate/Upload/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        // The path is built before the empty-name check, but nothing is written until SaveAs
        // below, after the name, the template and the extension have all been checked.
        string fileName = path + FileImport.FileName.ToLower();
        if (string.IsNullOrEmpty(FileImport.FileName))
        {
            InitData("", "", infoType);
            base.alert("请上传正确Excel表!");
            return;
        }
        string table = Request.Params["table"];
        // The table's list row supplies tablename, which selects the template regions and is also
        // the sheet name passed to the reader.
        System.Data.DataTable dtxmmc = iae.getListByBiaodan(table.ToString());
        string tablename = string.Empty;
        if (dtxmmc.Rows.Count > 0)
        {
            tablename = dtxmmc.Rows[0]["tablename"].ToString();
        }
        else
        {
            InitData("", "", infoType);
            base.alert("请上传正确Excel表!");
            return;
        }
        string url = tablename;
        string extension = Path.GetExtension(FileImport.FileName).ToLower();
        if (extension != ".xls" && extension != ".xlsx" && extension != ".xlsm")
        {
            InitData("", "", infoType);
            base.alert("请上传正确Excel表!");
            return;
        }
        // From here on, each early return deletes the saved file before leaving.
        FileImport.SaveAs(fileName);
        string sheetName = string.Empty;
        System.Data.DataTable dt = new System.Data.DataTable();
        dt = iae.getTableInfoByTableName(url);
        string LoginName = base.getUser().LoginName;
        string currentuserId = string.Empty;
        // Admin accounts import with an empty user ID; the ID is passed to ImportAndExports and
        // also used in the condition that limits the overwrite.
        if (LoginName == "sadmin" || LoginName == "radmin" )
        {
            currentuserId ="";
        }
        else
        {
            currentuserId = base.getUser().UserID.ToString();
        }
        if (dt.Rows.Count > 0)
        {
            System.Data.DataTable data = new System.Data.DataTable();
            CurrentSchool currentSchoolInofo = new DA_BaseManagerBL().Get_CurrentInfo();//获取学年和学校ID
            List<string> erro = new List<string>();
            List<string> erroup = new List<string>();
            //模板中的每个表单: 读出它的区域, 写成插入它的表的语句
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                try
                {
                    string bdlx = dt.Rows[i]["表单类型"].ToString().Trim();
                    sheetName = dt.Rows[i]["表单名称"].ToString().Trim();
                    string username2 = new GetEditPermissionDA().getISRowUserTable(table);//查看是否录入人 0否1是
                    // A non-repeatable region in a table without per-user rows is refused when the
                    // form already has data whose first row was entered by a different user.
                    if (bdlx == "0" && username2 == "0")
                    {

                        DataSet custom12 = new TemplateDA().getTableHaveList(sheetName);
                        if (custom12 != null && custom12.Tables[0].Rows.Count > 0 && custom12.Tables[0].Rows[0]["录入人"].ToString() != currentuserId)
                        {
                            InitData("", "", infoType);
                            base.alert("该表已经存在数据!");
                            File.Delete(fileName);
                            return;
                        }
                    }

                    // For these two templates the sheet read is the "2018" name, and url keeps the
                    // new name for the regions that follow.
                    switch (url)
                    {
                        case "补充2017年9月后开设专业": url = "补充2018年9月后开设专业"; break;
                        case "补充2017年9月后入学新生信息": url = "补充2018年9月后入学新生信息"; break;

                    }
                        // Also sets truncateTable to this region's form, which the overwrite step
                        // below depends on.
                        data = ReadExceldata(fileName, url, dt, data, i);
                }
                catch (Exception)
                {
                    InitData("", "", infoType);
                    base.alert("该表受保护，请取消受保护权限!");
                    File.Delete(fileName);
                    return;
                }

                if (data != null && data.Rows.Count > 0)
                {
                    try
                    {
                        // Rows are turned into SQL statements for the current school and year; a
                        // failure here returns before ImportSql runs.
                        List<string> sqls = ExcelHelper.ImportAndExports(sheetName, data, currentSchoolInofo.currentSchoolID, currentSchoolInofo.currentYear, currentuserId, "user");//Type当前用户录入类型
                        //重复
                        if (repete == "1")
                        {
                            iae.truncatetalbeFirst(sqls, truncateTable, "录入人=N'" + currentuserId.Replace("'", "''") + "'");
                        }
                        erro.AddRange(sqls);
                    }
                    catch (Exception)
                    {
                        InitData("", "", infoType);
                        base.alert("请上传正确Excel表!");
                        File.Delete(fileName);
                        return;
                    }
                }
            }
            // For non-repeatable forms only the first statement in the list is kept, so five
            // statements become one; repeatable forms keep them all.
            if (biaodanleixing == "0")
            {
                if (erro.Count>1)
                {
                    for (int i = 0; i < 1; i++)
                {
                    erroup.Add(erro[i]);
                }
                }
                else
                {
                    erroup = erro;
                }
            }
            else 
            {
                erroup = erro; 
            }
            WinZipHelper.DeleteDirectory(path);
            int erroupcount = erroup.Count;

            // If any statement text contains "_Lin", the user is sent to the error list. Otherwise
            // n is compared with the number of statements sent and the difference is reported as
            // duplicates; for example, 10 sent and 8 counted gives "导入成功8条；失败2条重复数据". An n of 0 or
            // less reports failure.
            int n = new ImportAndExport().ImportSql(erroup);//插入正常数据
            if (n > 0)
            {
                string istrue = string.Empty;
                for (int i = 0; i < erroup.Count; i++)
                {
                    if (erroup[i].ToString().Contains("_Lin"))
                    {
                        istrue = "yes";
                    }
                }
                if (!string.IsNullOrEmpty(istrue))
                {
                    MessageBox.Show(this, "数据有误,请检查错误信息列表");
                }
                else
                {
                    int p = erroupcount - n;
                    if (p == 0)
                    {
                        MessageBox.Show(this, "导入成功");
                    }
                    else
                    {
                        MessageBox.Show(this, "导入成功" + n + "条；失败" + p + "条重复数据");
                    }
                }
            }
            else
            {

                MessageBox.Show(this, "导入失败，请检查数据是否重复");
            }
            InitData("", "", infoType);
        }
        else
        {
            // With no template regions, the saved file is deleted and the grid is not rebuilt.
            File.Delete(fileName);
            base.alert("请上传正确Excel表!");
        }
    }
    private DataTable ReadExceldata(string file, string sheetName, DataTable dt, DataTable data, int j)
    {
        // Reads one template region: the start row is RowStartIndex2, the start column is
        // CellStartIndex2, and the width is CellCount2 columns. getZiMu gives the references for
        // the first and last column, and the data argument is replaced by the result.
        int indexRow = int.Parse(dt.Rows[j]["RowStartIndex2"].ToString());

        int indexColumn = int.Parse(dt.Rows[j]["CellStartIndex2"].ToString());

        int count = int.Parse(dt.Rows[j]["CellCount2"].ToString());

        string s = dt.Rows[j]["SheelName"].ToString().Trim();
        truncateTable = dt.Rows[j]["表单名称"].ToString().Trim();

        string bcxz = dt.Rows[j]["表单类型"].ToString().Trim();//表单类型 1可重复，0 不可重复
        ExcelHelp.ReadOrWriteExcel rowcol = new ExcelHelp.ReadOrWriteExcel(file);
        string a = rowcol.getZiMu(indexColumn);
        // The last column is the start plus the count minus one; a start of 2 with a count of 3
        // ends at column 4.
        string colunmEnd = rowcol.getZiMu(count + indexColumn - 1);
        // Non-repeatable forms read only the start row, because its number is added to the end
        // reference; otherwise the end reference carries no row number.
        if (bcxz == "0")
        {
            colunmEnd = colunmEnd + indexRow;
        }
        data = rowcol.BeginRead(a + indexRow, colunmEnd, sheetName);
        return data;
    }
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // The page number goes up by one and is copied into txtCurrPage; the sort order is applied
        // again only when both hidden sort fields are set.
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) + 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string name = Hid_name.Value;
        string Pai = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Pai))
        {
            sqlOrderWhere = name + " " + Pai;
        }
        InitData(sqlOrderWhere, "", infoType);
    }

    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        // There is no lower bound here; on page 1 InitData hides the previous button.
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) - 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string name = Hid_name.Value;
        string Pai = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Pai))
        {
            sqlOrderWhere = name + " " + Pai;
        }
        InitData(sqlOrderWhere, "", infoType);
    }

    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string name = Hid_name.Value;
        string Pai = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Pai))
        {
            sqlOrderWhere = name + " " + Pai;
        }
        InitData(sqlOrderWhere, "", infoType);
    }

    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        // endPage holds the last page number written by the previous InitData.
        this.litCurrPage.Text = this.endPage.Text;
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string name = Hid_name.Value;
        string Pai = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Pai))
        {
            sqlOrderWhere = name + " " + Pai;
        }
        InitData(sqlOrderWhere, "", infoType);
    }
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        // Input that is not a number does nothing; a number past the last page renders an empty
        // grid with both navigation pairs visible.
        if (!int.TryParse(this.txtCurrPage.Value.Trim(), out page)) return;
        this.litCurrPage.Text = page.ToString();
        string name = Hid_name.Value;
        string Pai = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Pai))
        {
            sqlOrderWhere = name + " " + Pai;
        }
        InitData(sqlOrderWhere, "", infoType);
    }
    protected void btnSeach_Click(object sender, EventArgs e)
    {
        // A new search starts at page 1 with no ordering; InitData reads the filter itself from
        // txtSeachData.
        this.litCurrPage.Text = "1";
        this.InitData("","",infoType);
    }
    //全部删除
    protected void DelAllBtn_Click(object sender, EventArgs e)
    {
        Users user = base.getUser();
        string table = Request.Params["table"];
        // Matches this user's rows for the current school and year, both read from 当前学校; in the
        // error list the "_Lin" copy is targeted instead, and the action is logged with log4net.
        string sql = " and [录入人]='" + user.UserID.ToString() + "' and [学校代码]=(select top(1)CurrentSchoolID from 当前学校) and [学年]=(select top(1)CurrentYear from 当前学校)";
        string ifT = hidinfoType.Value;
        if (ifT == "0")
        {
            table = table + "_Lin";
        }
        try
        {
            bool b = new GetEditPermissionDA().delallData(table, sql);
            ILog logging = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logging.Info(user.UserName + "全部删除" + table + ";");
            if (b) { MessageBox.Show(this, "全部删除成功"); }
            else { MessageBox.Show(this, "操作失败"); }
        }
        catch (Exception)
        {
            // On an exception the grid is rebuilt here and again after the block.
            InitData("", "", infoType);
            MessageBox.Show(this, "请检查数据是否正常");
        }
        InitData("", "", infoType);
    }
    protected void btnAll_Click(object sender, EventArgs e)
    {
        string table = Request.Params["table"];
        // Add import with repete "2". A non-repeatable table is refused once it has data, counted
        // over the whole table or over this user's rows depending on the per-user flag; repeatable
        // tables import every statement.
        string ReapeatName = new GetEditPermissionDA().getIsMultirowTable(table);//查看是否存在重复列
        if (ReapeatName.Equals("0"))
        {
            string username2 = new GetEditPermissionDA().getISRowUserTable(table);//查看是否录入人 0否1是
            if (username2 == "0")
            {
                int hezhicount = new GetEditPermissionDA().getCountIsEditTable(table);
                if (hezhicount > 0)//判断表是否已经填了数据
                {
                    InitData("", "", infoType);
                    base.alert("该表已经存在数据,请进行修改!");
                    return;
                }
                ExcelImportTable("2","0");
            }
            else
            {
                int hezhicount = new GetEditPermissionDA().getCountIsEditTableByUser(table, base.getUser().UserID.ToString());
                if (hezhicount > 0)//判断表是否已经填了数据
                {
                    InitData("", "", infoType);
                    base.alert("该表已经存在数据,请进行修改!");
                    return;
                }
                ExcelImportTable("2","0");
            }
            
        }
        else
        {
            ExcelImportTable("2","1");
        }
    }
    //Excel模板---------后改为导出当前表------明细表
    protected void btnAll0_Click(object sender, EventArgs e)
    {
        try
        {
            // Exports the current table's rows into its template workbook and downloads it. The
            // file prefix is "A" plus 编号 with dots turned into dashes, so 编号 "7.6.1" gives
            // "A7-6-1".
            string table = Request.Params["table"];
            GetEditPermissionDA getEditPermissionDA = new GetEditPermissionDA();
            string biaodanname = getEditPermissionDA.getSheetNamebyTableName(table);

            ImportAndExport iae = new ImportAndExport();
            System.Data.DataTable dtxmmc = iae.getListByBiaodan(table.ToString());
            string biaoNunber = string.Empty;
            string filenames = string.Empty;
            string filenamea = string.Empty;
            if (dtxmmc.Rows.Count > 0)
            {
                biaoNunber = "A" + dtxmmc.Rows[0]["编号"].ToString().Replace(".", "-");
                filenames = dtxmmc.Rows[0]["tablename"].ToString();//表名如课程设置
                filenamea = biaoNunber + " " + filenames;
            }


            string path = Server.MapPath("../").ToString();//获取当前工作路径
            string saveFileDirectory = @"/ExcelTemplate/Down/";//获取表单路径
            // The Down folder is created if needed and emptied before the export.
            if (!Directory.Exists(Server.MapPath(saveFileDirectory)))
            {
                Directory.CreateDirectory(Server.MapPath(saveFileDirectory));
            }
            WinZipHelper.DeleteDirectory(Server.MapPath(saveFileDirectory));
            string LoginName = base.getUser().LoginName;
            // getCurrentSchool must return two comma-separated parts: the first fills 学校代码 and the
            // second 学年 in the export filters. An empty result stops the export with a script
            // alert.
            string schoolStr = iae.getCurrentSchool();
            if (schoolStr == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }
            string[] sch = schoolStr.Split(',');
            string schoolid = sch[0];
            string schoolname = sch[1];

            DA_TwoDepartemtBL dap = new DA_TwoDepartemtBL();
            List<ExcelTable> arrayEx = new List<ExcelTable>();
            System.Data.DataTable dt = iae.getTableInfoByTableName(filenames);

            for (int i = 0, len = dt.Rows.Count; i < len; i++)
            {
                int indexRow = int.Parse(dt.Rows[i]["RowStartIndex2"].ToString());
                int indexColumn = int.Parse(dt.Rows[i]["CellStartIndex2"].ToString());
                string bcxz = string.Empty;
                System.Data.DataTable mydt = new System.Data.DataTable();

                // Admin accounts export every row for the school and year; other users export only
                // their own rows.
                if (LoginName == "sadmin" || LoginName == "radmin" )
                {
                    mydt = iae.getExportData("", dt.Rows[i]["表单名称"].ToString(), " 学校代码='" + schoolid + "' and 学年='" + schoolname + "'", "admin", "");
                }
                else
                {
                    mydt = iae.getExportData("", dt.Rows[i]["表单名称"].ToString(), " 学校代码='" + schoolid + "' and 学年='" + schoolname + "' and [录入人]='" + base.getUser().UserID.ToString() + "' ", "user", "");
                }
                // For these templates, stored department IDs are replaced by names before export:
                // 二级院系 names come from DA_TwoDepartemtDA and 部门名称 from getBumenDatsetByID. IDs
                // with no match stay as they are.
                switch (filenames)
                {
                    //开设专业
                    case "开设专业":
                        for (int j = 0; j < mydt.Rows.Count; j++)
                        {
                            string Faid1 = mydt.Rows[j]["所属系部"].ToString();
                            DA_TwoDepartemtDA er1 = new DA_TwoDepartemtDA();
                            DataSet d2 = er1.getDatsetByID(Faid1);
                            if (d2.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["所属系部"] = d2.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "课程设置":
                        for (int j = 0; j < mydt.Rows.Count; j++)
                        {
                            string Faid1 = mydt.Rows[j]["专业所属系部"].ToString();
                            DA_TwoDepartemtDA er1 = new DA_TwoDepartemtDA();
                            DataSet d2 = er1.getDatsetByID(Faid1);
                            if (d2.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["专业所属系部"] = d2.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "校内实践基地":
                    case "校外实践基地":
                    case "应届毕业生信息表":
                        for (int j = 0; j < mydt.Rows.Count; j++)
                        {
                            string Faid1 = mydt.Rows[j]["二级院系名称"].ToString();
                            DA_TwoDepartemtDA er1 = new DA_TwoDepartemtDA();
                            DataSet d2 = er1.getDatsetByID(Faid1);
                            if (d2.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["二级院系名称"] = d2.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "校内兼课人员基本情况":
                        for (int j = 0; j < mydt.Rows.Count; j++)
                        {
                            string Faid1 = mydt.Rows[j]["任职部门"].ToString();
                            DataSet d2 = dap.getBumenDatsetByID(Faid1);
                            if (d2.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["任职部门"] = d2.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "专职教学管理人员基本情况":
                    case "专职学生管理人员基本情况":
                    case "专职招生就业指导人员基本情况":
                        for (int j = 0; j < mydt.Rows.Count; j++)
                        {
                            string Faid1 = mydt.Rows[j]["所属部门"].ToString();
                            DataSet d2 = dap.getBumenDatsetByID(Faid1);
                            if (d2.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["所属部门"] = d2.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "志愿者":
                    case "红十字会":
                        for (int j = 0; j < mydt.Rows.Count; j++)
                        {
                            string Faid1 = mydt.Rows[j]["学校分管部门"].ToString();
                            DataSet d2 = dap.getBumenDatsetByID(Faid1);
                            if (d2.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["学校分管部门"] = d2.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "学生社团":
                        for (int j = 0; j < mydt.Rows.Count; j++)
                        {
                            string Faid1 = mydt.Rows[j]["登记情况-批准单位（部门）"].ToString();
                            DataSet d2 = dap.getBumenDatsetByID(Faid1);
                            if (d2.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["登记情况-批准单位（部门）"] = d2.Tables[0].Rows[0]["部门名称"].ToString();
                            }

                            string Faid2 = mydt.Rows[j]["学校指导部门"].ToString();
                            DataSet d3 = dap.getBumenDatsetByID(Faid2);
                            if (d3.Tables[0].Rows.Count > 0)
                            {
                                mydt.Rows[j]["学校指导部门"] = d3.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                }
                // A region with no rows still gets an entry, with a placeholder column "0", so the
                // exporter receives one entry for every region.
                if (mydt.Rows.Count > 0 && mydt != null)
                    arrayEx.Add(new ExcelTable(indexRow, indexColumn, mydt));//赋值
                else
                {
                    mydt.Columns.Add("0");
                    arrayEx.Add(new ExcelTable(indexRow, indexColumn, mydt));//赋值
                }
            }
            // Two templates are exported under their "2018" name, the same as on the import side.
            switch (filenames)
            {
                case "补充2017年9月后开设专业": filenames = "补充2018年9月后开设专业"; break;
                case "补充2017年9月后入学新生信息": filenames = "补充2018年9月后入学新生信息"; break;
            }
            // "A7-6-1招生汇总表" is not exported; the download below still runs.
            if (arrayEx.Count > 0 && biaodanname != "A7-6-1招生汇总表")
                ExcelHelper.ExportExcelData(path, filenamea.Replace("补充2017","补充2018"), arrayEx, filenames);
            string saveFileName = saveFileDirectory + biaoNunber + " " + filenames + ".xls";
            DownLoad down = new DownLoad(this);
            string fileName = biaoNunber + ".xls";
            down.DownLoadFile2(fileName, saveFileName);

        }
        catch (Exception err)
        {
            // Errors rebuild the grid and show the message as a script alert, with line breaks
            // removed and backslashes and double quotes escaped.
            InitData("", "", infoType);
            base.alert(err.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\").Replace("\"", "\\\""));
            return;
        }
    }
    //导出明细表ZIP
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            // Builds a blank workbook from every template region, each with an empty DataTable,
            // then zips the Down folder and sends the zip as an attachment named after the second
            // part of getCurrentSchool.
            string table = Request.Params["table"];
            GetEditPermissionDA getEditPermissionDA = new GetEditPermissionDA();
            string biaodanname = getEditPermissionDA.getSheetNamebyTableName(table);

            ImportAndExport iae = new ImportAndExport();
            System.Data.DataTable dtxmmc = iae.getListByBiaodan(table.ToString());
            string biaoNunber = string.Empty;
            string filenames = string.Empty;
            string filenamea = string.Empty;
            if (dtxmmc.Rows.Count > 0)
            {
                biaoNunber = "A" + dtxmmc.Rows[0]["编号"].ToString().Replace(".", "-");
                filenames = dtxmmc.Rows[0]["tablename"].ToString();//表名如课程设置
                filenamea = biaoNunber + " " + filenames;
            }


            // Unlike the single export, this path is the application root; the Down folder is
            // emptied first so the zip holds only this export.
            string path = Server.MapPath("~/").ToString();//获取当前工作路径
            string saveFileDirectory = path + @"/ExcelTemplate/Down/";//获取表单路径

            if (!Directory.Exists(saveFileDirectory))
            {
                Directory.CreateDirectory(saveFileDirectory);
            }
            WinZipHelper.DeleteDirectory(saveFileDirectory);
            string LoginName = base.getUser().LoginName;
            string schoolStr = iae.getCurrentSchool();
            if (schoolStr == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }
            string[] sch = schoolStr.Split(',');
            string schoolid = sch[0];
            string schoolname = sch[1];

            DA_TwoDepartemtBL dap = new DA_TwoDepartemtBL();
            List<ExcelTable> arrayEx = new List<ExcelTable>();
            System.Data.DataTable dt = iae.getTableInfoByTableName(filenames);

            for (int i = 0, len = dt.Rows.Count; i < len; i++)
            {
                int indexRow = int.Parse(dt.Rows[i]["RowStartIndex2"].ToString());
                int indexColumn = int.Parse(dt.Rows[i]["CellStartIndex2"].ToString());
                string bcxz = string.Empty;
                System.Data.DataTable mydt = new System.Data.DataTable();
                arrayEx.Add(new ExcelTable(indexRow, indexColumn, mydt));//赋值
            }

            if (arrayEx.Count > 0 && biaodanname != "A7-6-1招生汇总表")
                ExcelHelper.ExportExcelData(path, filenamea, arrayEx, filenames);
            WinZipHelper.ZipFile(saveFileDirectory, saveFileDirectory + "Down.zip");
            // The response is cleared and the file is streamed; SuppressContent and
            // CompleteRequest stop the page markup from being added after the zip.
            this.Response.Clear();
            this.Response.ContentType = "application/x-zip-compressed";
            this.Response.AddHeader("Content-Disposition", "attachment;filename=" + schoolname + "_ExcelFiles.zip");
            string saveFileName = saveFileDirectory + "Down.zip";
            this.Response.TransmitFile(saveFileName);
            this.Response.Flush();
            this.Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        catch (Exception err)
        {
            // Uses the same escaping as the single export, but the grid is not rebuilt here.
            base.alert(err.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\").Replace("\"", "\\\""));
            return;
        }
    }
    protected void lbOrder_Click(object sender, EventArgs e)
    {
        // Sorts again using the column and direction the client stored in Hid_name and Hid_Paixu.
        this.txtCurrPage.Value = "1";
        string name = Hid_name.Value;
        string Pai = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Pai))
        {
            sqlOrderWhere = name + " " + Pai;
        }
        InitData(sqlOrderWhere, "", infoType);
    }
    //点击全部
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // "all" makes InitData use the row count as the page size, so every row is on page 1.
        this.txtCurrPage.Value = "1";
        this.litCurrPage.Text = "1";
        string name = Hid_name.Value;
        string Pai = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(Pai))
        {
            sqlOrderWhere = name + " " + Pai;
        }
        InitData(sqlOrderWhere, "all", infoType);
    }
    //分页每页显示记录条数
    protected void txtPageSize_TextChanged(object sender, EventArgs e)
    {
        // Rebuilds the grid with the new size and no ordering; litCurrPage keeps its value.
        this.InitData("", "", infoType);
    }
    //error_info
    protected void error_info_Click(object sender, EventArgs e)
    {
            // Switches to the "_Lin" list with 15 rows per page and hides the add and import
            // buttons; the heading is set after InitData because InitData writes its own.
            infoType = "0";
            this.hidinfoType.Value = "0";
            this.txtPageSize.Text = "15";
            addBtn.Visible = false;
            Button1.Visible = false;
            btnAll.Visible = false;
            BatchImportBtn.Visible = false;
            this.InitData("", "", infoType);
            this.xianshiErrro.InnerHtml = "导入产生的错误信息列表";
    }
    //normal_info
    protected void normal_info_Click(object sender, EventArgs e)
    {
        // Shows the buttons that error_info_Click hid and returns to the normal list at 15 rows
        // per page.
        addBtn.Visible = true;
        Button1.Visible = true;
        btnAll.Visible = true;
        BatchImportBtn.Visible = true;
        infoType = "1";
        this.hidinfoType.Value = "1";
        this.txtPageSize.Text = "15";
        this.InitData("", "", infoType);
        this.xianshiErrro.InnerHtml = "正常信息列表";
    }



    //各个表基本信息
    protected void btn_baseuserinfo_Click(object sender, EventArgs e)
    {
        // Runs the table's configured 读取数据sql, followed by an update with no where clause that
        // sets this user, the current school and the current year on every row of the table, then
        // rebuilds the grid. Nothing runs when no SQL is configured.
        string table = Request.Params["table"];
        string sql = string.Empty;
        if (!string.IsNullOrEmpty(table))
        {
            System.Data.DataSet po = new DA_BaseManagerDA().Get_DaForminfobytablename(table);
            if (po != null && po.Tables[0].Rows.Count > 0)
            {
                sql = po.Tables[0].Rows[0]["读取数据sql"].ToString();
            }
        }
        if (!string.IsNullOrEmpty(sql))
        {
            Users user = base.getUser();
            sql = sql + " update " + table + " set 录入人='" + user.UserID + "',[学校代码]=(select top(1)CurrentSchoolID from 当前学校) , [学年]=(select top(1)CurrentYear from 当前学校)";
            new GetEditPermissionDA().execProc(sql);
            InitData("", "", infoType);
        }



    }
}
