/*
 * Displays one data-collection table, chosen by the table and year query values, as hand-built
 * HTML. It supports paging, sorting, keyword search, a statistics row, Excel import and export,
 * and row deletion. InitData is the single render path. Each handler first updates the page in
 * litCurrPage, the sort fields Hid_name and Hid_Paixu, or the mode, and then calls InitData.
 * InitData decides button visibility, fetches the rows, slices out one page and writes divvalue.
 * infoType chooses between the table and its _Lin variant and is restored from hidinfoType at the
 * start of every request.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Data.OleDb;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using LANBEREX.Common;

#endregion

public class student_PermissionListMX : BasePage

{

    #region 控件

    /// <summary>
    /// The class is not partial, so its controls are declared here; ASP.NET assigns each protected
    /// field from the markup control with the same ID.
    /// </summary>
    protected HtmlInputHidden Hidden1;
    protected HtmlInputHidden IDName;
    protected HtmlInputHidden txtTable;
    protected HtmlInputHidden txtJs;
    protected HtmlInputHidden txtEditAble;
    protected HtmlInputHidden txtID;
    protected HtmlInputHidden txtYear;
    protected HtmlInputHidden Hid_name;
    protected HtmlInputHidden hidColumu;
    protected HiddenField hidinfoType;
    protected HtmlInputHidden Hid_Paixu;
    protected ScriptManager ScriptManager1;
    protected Button DelAllBtn;
    protected Button addBtn;
    protected HtmlInputButton Button1;
    protected DropDownList selField;
    protected TextBox txtSeachData;
    protected Button btnSeach;
    protected FileUpload FileImport;
    protected Button BatchImportBtn;
    protected Button btnAll;
    protected Button btnAll0;
    protected TextBox txtPageSize;
    protected Literal litAllCount;
    protected LinkButton btnFirstPage;
    protected LinkButton btnPerPage;
    protected Label litCurrPage;
    protected Label endPage;
    protected LinkButton btnNextPage;
    protected LinkButton btnLastPage;
    protected LinkButton LinkButton1;
    protected HtmlInputText txtCurrPage;
    protected LinkButton btnGoPage;
    protected HtmlGenericControl tableContainer;
    protected Label countLabelRecord;
    protected LinkButton lbOrder;
    protected HiddenField hidtable;
    protected HiddenField hidyear;
    protected HtmlForm form1;

    #endregion

    #region 属性



    /// <summary>
    /// "1" shows the table itself and "0" its _Lin variant. Field values reset on every request, so
    /// Page_Load copies the mode back from hidinfoType.
    /// </summary>
    private string infoType = "1";

    /// <summary>
    /// Each handler rebuilds this sort clause from Hid_name and Hid_Paixu, e.g. "序号 desc"; it is
    /// not kept between requests.
    /// </summary>
    private string sqlOrderWhere = string.Empty;

    /// <summary>
    /// Holds the sort clause InitData accepted, so the header can colour the sorted column's link
    /// red.
    /// </summary>
    private string tableZiduan = string.Empty;

    /// <summary>
    /// ReadExceldata sets this to the current form's 表单名称, and ExcelImportTable reads it right
    /// after that call, so the two must run in that order.
    /// </summary>
    private string truncateTable = string.Empty;

    protected string biaomingcheng = string.Empty;

    /// <summary>
    /// The complete table HTML produced by InitData.
    /// </summary>
    protected string divvalue = string.Empty;

    protected string htmlyear = string.Empty;

    protected string htmltable = string.Empty;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs before any event handler, so handlers that call InitData see the mode chosen
        // on an earlier request.
        if (IsPostBack && hidinfoType.Value == "0")
        {
            infoType = "0";
        }
        if (!IsPostBack)
        {
            LANBEREX.DORTELOR.DA.GetEditPermissionDA getEdit = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();
            // The table query parameter must be present, because Replace is called on it directly.
            string tableName = Request.Params["table"];
            hidtable.Value = tableName;
            hidyear.Value = Request.Params["year"];
            // Each option's value is a template column; the search filter uses it as the column of
            // its LIKE clause.
            selField.DataTextField = "itemname";
            selField.DataValueField = "template";
            selField.DataSource = getEdit.getTableField(tableName.Replace("'", "").Replace("--", ""));
            selField.DataBind();
            InitData(string.Empty, string.Empty, infoType);

            LANBEREX.DORTELOR.BL.DA_BaseManagerBL biz = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL();
            CurrentSchool cs = biz.Get_CurrentInfo();
            // On first load, a read-only current school hides the import and replace-all buttons;
            // InitData applies further rules.
            if (cs.readOnly == "r")
            {
                BatchImportBtn.Visible = false;
                btnAll.Visible = false;
            }




        }

    }



    /// <summary>

    /// 绑定数据

    /// </summary>

    protected void InitData(string Orderwhere, string allOr, string infotype)
    {
        // The button visibility rules below run in sequence. Attributes.Add on "style" replaces
        // any earlier style, so for each button the last rule that fires wins. Example: a past
        // year hides addBtn, but a table with isMulTt "0" and isrow "1" where this user has rows
        // shows it again, unless the review-state check below hides it once more. For radmin,
        // delete-all, Button1 and add start out hidden.
        Users user = getUser();
        if (user.LoginName == "radmin")
        {
            DelAllBtn.Attributes.Add("style", "display:none;");
            Button1.Attributes.Add("style", "display:none;");
            addBtn.Attributes.Add("style", "display:none;");
        }

        string selectYear = Request.Params["year"];
        htmlyear = selectYear;
        txtYear.Value = selectYear;
        LANBEREX.DORTELOR.BL.DA_BaseManagerBL currentyear = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL();
        string currentYear = currentyear.Get_CurrentInfo().currentYear;

        // Quotes and double dashes are stripped before the name is used in lookups and queries.
        string tableName = Request.Params["table"].Replace("'", "").Replace("--", "");
        LANBEREX.DORTELOR.DA.DA_BaseManagerDA formdesigin = new LANBEREX.DORTELOR.DA.DA_BaseManagerDA();
        DataSet dtformdesigin = formdesigin.Get_DaForminfobytablename(tableName);

        string toexamine0 = string.Empty;
        string toexamine1 = string.Empty;
        string toexamine2 = string.Empty;
        string toexamine3 = string.Empty;
        string toexamine4 = string.Empty;


        LANBEREX.DORTELOR.DA.GetEditPermissionDA getEdit0 = new LANBEREX.DORTELOR.DA.GetEditPermissionDA();
        txtEditAble.Value = getEdit0.getSchoolEditFlag(user.SchoolID).ToLower();
        // Editing buttons are hidden when the school's edit flag is "r" or the selected year is
        // not the current one, unless user.IsAppoint is true.
        if (txtEditAble.Value == "r" || currentYear.Trim() != selectYear.Trim())
        {
            if (!user.IsAppoint)
            {
                this.addBtn.Attributes.Add("style", "display:none");
                this.Button1.Attributes.Add("style", "display:none");
                this.DelAllBtn.Attributes.Add("style", "display:none");
            }
        }

        biaomingcheng = tableName;
        htmltable = tableName;

        // The add button's caption and Button1's visibility depend on the exact table name.
        switch (htmltable)
        {
            case "经费收入学费收入":
                this.addBtn.Text = "添加自定义学生类别";
                break;
            case "经费支出教学改革及研究":
            case "经费支出师资建设":
                this.addBtn.Text = "添加自定义项目名称";
                break;
            case "奖助学情况":
            case "质量工程":
                this.addBtn.Text = "添加项目自定义类别";
                break;
            case "学生获奖情况":
                this.addBtn.Text = "添加项目自定义类别";
                break;
            case "校内专任教师基本情况":
                this.Button1.Attributes.Add("style", "display:none");
                break;
            case "校内兼课人员基本情况":
                this.Button1.Attributes.Add("style", "display:none");
                break;
            case "校外兼职教师基本情况":
                this.Button1.Attributes.Add("style", "display:none");
                break;
            case "校外兼课教师基本情况":
                this.Button1.Attributes.Add("style", "display:none");
                break;
            default:
                break;
        }

        string sntable = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getSNbyTableName2(tableName);
        string isMulTt = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getIsMultirowTable(tableName);
        string isrow = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getISRowUserTable(tableName);
        int count = 0;
        // For tables whose isMulTt is "0", the replace-all button is removed server-side. Whether
        // add and Button1 show then depends on existing rows, counted for this user when isrow is
        // "1" and for the whole table otherwise.
        if (isMulTt.Equals("0"))
        {
            btnAll.Visible = false;
            if (isrow == "1")
            {
                count = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getCountIsEditTableByUser(tableName, getUser().UserID.ToString());
                if (count > 0)
                {
                    this.Button1.Attributes.Add("style", "display:block;float:left;");
                    this.addBtn.Attributes.Add("style", "display:block;float:left;");
                }
            }
            else
            {
                count = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getCountIsEditTable(tableName);
                if (count > 0)
                {
                    this.Button1.Attributes.Add("style", "display:none");
                    this.addBtn.Attributes.Add("style", "display:none");
                }
            }
        }
        LANBEREX.DORTELOR.DA.TemplateDA sh = new LANBEREX.DORTELOR.DA.TemplateDA();
        int shenheType = sh.GetShenhezhuangtaiByTableName(tableName);
        // Any positive value from GetShenhezhuangtaiByTableName hides all four editing buttons.
        if (shenheType > 0)
        {
            this.Button1.Attributes.Add("style", "display:none");
            this.addBtn.Attributes.Add("style", "display:none");
            this.DelAllBtn.Attributes.Add("style", "display:none");
            btnAll.Attributes.Add("style", "display:none");
        }

        if (dtformdesigin.Tables[0].Rows.Count > 0)
        {
            if (dtformdesigin != null)
            {
                // Empty form-design flags switch features off: toexamine0 hides add, toexamine3
                // hides both import buttons, and toexamine4 hides delete-all. With no form-design
                // row, the buttons stay as the earlier rules set them.
                toexamine0 = dtformdesigin.Tables[0].Rows[0]["toexamine0"].ToString();
                if (string.IsNullOrEmpty(toexamine0))
                {
                    this.addBtn.Attributes.Add("style", "display:none;");
                }

                toexamine1 = dtformdesigin.Tables[0].Rows[0]["toexamine1"].ToString();
                toexamine2 = dtformdesigin.Tables[0].Rows[0]["toexamine2"].ToString();
                toexamine3 = dtformdesigin.Tables[0].Rows[0]["toexamine3"].ToString();
                if (string.IsNullOrEmpty(toexamine3))
                {
                    BatchImportBtn.Attributes.Add("style", "display:none;");
                    btnAll.Attributes.Add("style", "display:none;");
                }
                toexamine4 = dtformdesigin.Tables[0].Rows[0]["toexamine4"].ToString();
                if (string.IsNullOrEmpty(toexamine4))
                {
                    this.DelAllBtn.Attributes.Add("style", "display:none;");
                }
            }
        }


        #region 删除数据的条件
        // txtTable tells the client which table its row deletions target.
        txtTable.Value = tableName;

        #region 拼SQL语句

        GetEditPermissionDA getEdit = new GetEditPermissionDA();

        string selectwhere = "1=1";

        if (txtSeachData.Text.Trim() != "" && txtSeachData.Text.Trim() != "请输入关键字")
        {

            // Search text other than the placeholder 请输入关键字 becomes "<column> like '%text%'", with
            // the column taken from selField and single quotes doubled; for example, O'Hara
            // becomes '%O''Hara%'.
            selectwhere = selField.SelectedValue + " like  '%" + txtSeachData.Text.Replace("'", "''") + "%' ";
        }

        #endregion
        #region 增加最后一行求和


        bool flag = false;



        string username = string.Empty;
        // The administrators sadmin and radmin query as "admin"; everyone else queries by user ID.
        if (user.LoginName == "sadmin" || user.LoginName == "radmin")
        {
            username = "admin";
        }
        else
        {
            username = user.UserID.ToString();
        }

        #endregion
        #region 测试
        string sqlw = string.Empty;
        if (!(string.IsNullOrEmpty(Orderwhere)) && IsSafeOrder(Orderwhere))
        {
            sqlw = tableName + "@" + tableName + "." + Orderwhere;
            tableZiduan = Orderwhere;
        }
        else
        {
            sqlw = tableName;
        }
        if (infoType == "0")
        {
            // Error mode queries the _Lin variant; the suffix is removed again afterwards, so the
            // code below works with the base name.
            sqlw += "_Lin";
        }
        #endregion
        DataTable table = getEdit.getDataBySchoolAndTableName(user.SchoolID, sqlw, username, selectYear, selectwhere);
        sqlw = sqlw.Replace("_Lin", "").ToString();
        //实际分页的索引
        int _pageIndex = Convert.ToInt32(litCurrPage.Text) - 1;

        // The 0-based page index above is litCurrPage minus one. The query result must contain
        // 学校代码, 二级院系 and 学年, which are dropped before rendering.
        table.Columns.Remove("学校代码");
        table.Columns.Remove("二级院系");
        table.Columns.Remove("学年");

        // dt2 has the same columns in the same order but no rows. It receives the statistics row
        // first and then the current page's rows, copied by column index.
        DataTable dt2 = table.Clone();

        #region 增加统计行

        string userwhere = string.Empty;
        if (user.LoginName == "sadmin" || user.LoginName == "radmin")
        {
            userwhere = " ";
        }
        else
        {
            // Non-administrators get totals only over the rows they entered.
            userwhere = " and (录入人='" + user.UserID.ToString() + "')";
        }
        DataTable dittable = getEdit.getTableCount(tableName, " [学年]='" + (selectYear ?? string.Empty).Replace("'", "''") + "' " + userwhere);

        if (dittable != null)
        {
            // Whenever a totals table comes back, a statistics row is added as row 0 of dt2; if
            // that table has no rows, the statistics row stays blank. flag tells the renderer to
            // label row 0 统计 and to leave out checkboxes.
            flag = true;

            DataRow rows = dt2.NewRow();
            for (int j = 0; j < dt2.Columns.Count; j++)
            {


                // Only columns that also exist in the totals table are filled, and 序号 is always
                // left empty.
                if (dittable.Rows.Count > 0 && dittable.Columns.IndexOf(dt2.Columns[j].ColumnName) > -1 && dt2.Columns[j].ColumnName.Trim() != "序号")
                {
                    rows[dt2.Columns[j].ColumnName] = dittable.Rows[0][dt2.Columns[j].ColumnName].ToString();
                }

            }
            dt2.Rows.Add(rows);
        }

        #endregion

        #region 分页处理算法

        int _pageCount = 0;

        int _allrecord = 0;

        //链接查询
        if (!string.IsNullOrEmpty(allOr))
        {
            // With allOr set ("all" from LinkButton1) the page size equals the row count, giving a
            // single page. With zero rows the loop below never runs, so a zero size is never used
            // as a divisor.
            _allrecord = table.Rows.Count;
        }
        else
            if (!string.IsNullOrEmpty(txtPageSize.Text) && int.TryParse(txtPageSize.Text, out _allrecord) && _allrecord > 0)
            {
                // A positive page size typed into txtPageSize takes precedence; otherwise the
                // configured pageSize is used and written back into the box.
                _allrecord = int.Parse(txtPageSize.Text);
            }
            else
            {
                //记录总数目
                _allrecord = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
                txtPageSize.Text = _allrecord.ToString();
            }

        if (string.IsNullOrEmpty(allOr) && this.Session["Resolution"] != null && this.Session["Resolution"].ToString() != "" && int.Parse(this.Session["Resolution"].ToString()) < 700)
        {
            // Outside "all" mode, a stored screen resolution below 700 forces 15 rows per page.
            _allrecord = 15;
        }

        //分页循环
        for (int i = 0; i < table.Rows.Count; i++)
        {
            //这里逻辑：计算当前循环量i（以每页为单位）是否为零
            //如果为假（零）即到达某一页的第一条记录，此时页数加一；
            //下面再判断如果当前页与实际页数吻合那么追加当前记录。
            if (i != 0 && i % _allrecord == 0)
            {
                // Example: 23 rows, page size 10, page index 1. _pageCount rises to 1 at i = 10,
                // so rows 10 to 19 are copied; it rises to 2 at i = 20, and endPage becomes 3.
                _pageCount++;
            }
            if (_pageCount == _pageIndex)
            {
                DataRow dr2 = dt2.NewRow();
                for (int j = 0; j < dt2.Columns.Count; j++)
                {

                    dr2[j] = table.Rows[i][j];
                }
                dt2.Rows.Add(dr2);
            }
        }

        btnPerPage.Visible = true;
        btnNextPage.Visible = true;
        btnFirstPage.Visible = true;
        btnLastPage.Visible = true;

        //总条数
        endPage.Text = (_pageCount + 1).ToString();

        // endPage is _pageCount + 1. The first page hides the first and previous links, and the
        // last page hides next and last; with no rows both cases apply, so all four links are
        // hidden.
        if (_pageIndex == 0)
        {
            btnFirstPage.Visible = false;
            btnPerPage.Visible = false;
        }

        if (_pageIndex == _pageCount)
        {
            btnNextPage.Visible = false;
            btnLastPage.Visible = false;
        }



        #endregion

        #endregion

        #region 能否修改和删除
        #endregion


        DataTable dtNum = null;
        // dtNum maps each TableField to a minimum header width taken from TitileWidth.
        dtNum = getEdit.getTableNumField(tableName);
        StringBuilder _html = new StringBuilder();
        string _tdTitleFont = string.Empty;
        switch (tableName)
        {
            case "阅览室多媒体教室语音室":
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
                // The listed tables stretch to the container width and set iscopytalbe to "no";
                // all other tables get an 1800px minimum width.
                iscopytalbe = "no";
                _html.Append("<table id='datalist' class='table1' border='1'style='min-width:100%;' align='center' cellpadding='0' cellspacing='0'>");
                break;
            default:
                _html.Append("<table id='datalist' class='table1' border='1'style='min-width:1800px;' align='center' cellpadding='0' cellspacing='0'>");
                break;
        }
        _html.Append("<thead>");
        string _tdOrderWidtStr = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("OrderWidth", tableName);
        if (!string.IsNullOrEmpty(_tdOrderWidtStr))
        {
            _tdOrderWidtStr = "min-width:" + _tdOrderWidtStr + "px;";
        }
        if (!string.IsNullOrEmpty(tableZiduan))
        {
            // The sequence-number header link turns red when the active sort clause mentions 序号.
            if (tableZiduan.Contains("序号"))
            {
                _html.Append("<th width=\"110px;\"><div class=\"review-ck\"><input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\"><span><a style='color:red;' href=\"javascript:showOrder('序号')\">序号</a></span></div></th>");
            }
            else
            {
                _html.Append("<th width=\"110px;\"><div class=\"review-ck\"><input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\"><span><a href=\"javascript:showOrder('序号')\">序号</a></span></div></th>");
            }
        }
        else
        {
            _html.Append("<th width=\"110px;\"><div class=\"review-ck\"><input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\"><span><a href=\"javascript:showOrder('序号')\">序号</a></span></div></th>");
        }
        int indexXuhao = dt2.Columns.IndexOf("序号");
        int columnCount = dt2.Columns.Count;
        int totalcolType = 0;
        for (int j = 0; j < columnCount; j++)
        {

            // 序号, 角色 and 编号 get no header of their own; 序号 is covered by the checkbox header
            // above.
            if (dt2.Columns[j].ColumnName != "序号" && dt2.Columns[j].ColumnName != "角色" && dt2.Columns[j].ColumnName != "编号")
            {
                string _tdWidtStr = string.Empty;
                for (int s = 0; s < dtNum.Rows.Count; s++)
                {
                    if (dtNum.Rows[s]["TableField"].ToString().Trim() == dt2.Columns[j].ColumnName.Trim())
                    {
                        _tdWidtStr = "min-width:" + dtNum.Rows[s]["TitileWidth"].ToString().Trim() + "px;";
                        break;
                    }
                }
                // totalcolType counts the rendered data headers and reaches the client through
                // hidColumu.
                totalcolType++;
                string columnName = dt2.Columns[j].ColumnName.ToString();
                //添加超链接
                string gettableFieldByColumnName = new LANBEREX.DORTELOR.DA.TemplateDA().gettableTableFieldName(tableName.Replace("View_", ""), columnName);
                // The caption comes from the template field name for the table without its "View_"
                // prefix, falling back to the column name.
                string dtColumnName = string.Empty;
                if (!string.IsNullOrEmpty(gettableFieldByColumnName))
                {
                    dtColumnName = gettableFieldByColumnName.ToString().Trim();
                }
                else
                {
                    dtColumnName = dt2.Columns[j].ColumnName.ToString().Trim();
                }

                if (dtColumnName == "录入人")
                {
                    string _tdWidtStrUser = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getTableWidthbyTableName("UserWidth", tableName);
                    if (!string.IsNullOrEmpty(_tdWidtStrUser))
                    {
                        _tdWidtStr = "min-width:" + _tdWidtStrUser + "px;";
                    }
                }
                // Review columns get a fixed 60px minimum width; 录入人 uses the table's UserWidth
                // setting when one exists.
                if (dtColumnName == "审核类型" || dtColumnName == "审核状态")
                {
                    _tdWidtStr = "min-width:60px;";
                }
                // Yanzheng is shown as 错误提示, and asterisks are removed from captions.
                dtColumnName = dtColumnName.Replace("Yanzheng", "错误提示");
                dtColumnName = dtColumnName.Replace("*", "");
                if (!string.IsNullOrEmpty(tableZiduan))
                {
                    // Contains tests for a substring of the sort clause, so any column whose name
                    // appears in it gets a red link. showOrder always receives the raw column
                    // name.
                    if (tableZiduan.Contains(columnName))
                    {
                        _html.Append("<th  align='center' style='" + _tdWidtStr + "'><a style='color:red;' href=\"javascript:showOrder('" + columnName + "')\">" + dtColumnName + "</a></th>");
                    }
                    else
                    {
                        _html.Append("<th  align='center' style='" + _tdWidtStr + "'><a href=\"javascript:showOrder('" + columnName + "')\">" + dtColumnName + "</a></th>");
                    }
                }
                else
                {
                    _html.Append("<th  align='center' style='" + _tdWidtStr + "'><a href=\"javascript:showOrder('" + columnName + "')\">" + dtColumnName + "</a></th>");
                }
            }
        }
        hidColumu.Value = totalcolType.ToString();
        _html.Append("</thead>");
        _html.Append("<tbody>");
        for (int i = 0; i < dt2.Rows.Count; i++)
        {
            string xuhao = string.Empty;


            string SHLX = string.Empty;
            // 序号 and 审核类型 may be missing; when a column is absent, the exception is ignored and
            // the value stays empty.
            try
            {
                xuhao = dt2.Rows[i]["序号"].ToString();
                SHLX = dt2.Rows[i]["审核类型"].ToString();

            }
            catch (Exception)
            {
            }
            if (infoType == "0")
            {
                // In error mode row IDs carry _Lin, which DelData uses to send the delete to the
                // _Lin table.
                xuhao += "_Lin";
            }
            if (i % 2 == 0)
            {
                // 录入人 must exist, because it fills each row's name attribute; even-numbered rows
                // also get the hover class.
                _html.Append("<tr  class='hover' SHLX='" + SHLX + "' name='" + dt2.Rows[i]["录入人"].ToString() + "'  style='text-align:center;' id='" + xuhao + "' >");
            }
            else
            {
                _html.Append("<tr  SHLX='" + SHLX + "' style='text-align:center;' id='" + xuhao + "' name='" + dt2.Rows[i]["录入人"].ToString() + "'>");
            }

            // With a statistics row, row 0 is labelled 统计 and other rows show their 序号 as plain
            // text. Without one, each row gets a checkbox valued with its 序号 and a running number
            // i + 1.
            if (flag && i != 0)
            {
                _html.Append("<td align='center'> " + xuhao + "</td>");
            }
            else if (flag)
            {
                _html.Append("<td align='center'> 统计</td>");
            }
            else
            {
                _html.Append("<td align='center'><div class=\"review-ck\"><input type=\"checkbox\" name=\"selectbox\" value=\"" + xuhao + "\"><span>" + (i + 1) + "</span></div></td>");
            }


            for (int j = 0; j < columnCount; j++)
            {
                if (indexXuhao != j)
                {
                    // A stored value of "-1" renders as an empty cell.
                    if ("-1".Equals(dt2.Rows[i][j].ToString()))
                    {
                        _html.Append("<td align='center'></td>");
                        continue;
                    }
                    string styleHtml = "";

                    string strtext = dt2.Rows[i][j].ToString();
                    // Values containing 不能为空 get a red background.
                    if (strtext.Contains("不能为空"))
                    {

                        styleHtml = "style=\"background:red;\"";
                    }
                    int StrTitleLenth = LANBEREX.Common.Utils.GetStringLength(dt2.Columns[j].ColumnName);
                    // Long values are shortened against L, the GetStringLength of the column name.
                    // Example: with L = 4 and more than ten columns, a 10-character value is cut
                    // to 4 characters plus "...". With ten or fewer columns L becomes 8, so the
                    // same value is cut to 8, and a value shorter than 8 characters is left whole.
                    if (LANBEREX.Common.Utils.GetStringLength(strtext) > StrTitleLenth)
                    {
                        if (columnCount <= 10)
                        {
                            StrTitleLenth = StrTitleLenth * 2;
                        }
                        if (StrTitleLenth > strtext.Length)
                        {
                            StrTitleLenth = strtext.Length;
                        }
                        else
                        {
                            strtext = strtext.Substring(0, StrTitleLenth) + "...";
                        }

                    }
                    // shuxuhao is the number shown in the popup heading; when a statistics row
                    // sits at 0, i already counts data rows from 1.
                    int shuxuhao = i;
                    if (!flag)
                    {
                        shuxuhao = i + 1;
                    }
                    if (dt2.Columns[j].ColumnName != "角色" && dt2.Columns[j].ColumnName != "编号")
                    {
                        // The tooltip and the popup hold the full value, while the visible span
                        // holds the shortened one. All three are HTML-encoded, and the tooltip
                        // first swaps apostrophes for ‘.
                        _html.Append("<td align='center' title='" + HttpUtility.HtmlEncode(dt2.Rows[i][j].ToString().Replace("'", "‘")) + "' " + styleHtml + "><div><span onclick=\"return hs.htmlExpand(this, { headingText:'序号为【" + shuxuhao + "】的 " + dt2.Columns[j].ColumnName + " 值为：'})\" style=\"cursor:pointer\">" + HttpUtility.HtmlEncode(strtext) + "</span><div  class='highslide-maincontent'>" + HttpUtility.HtmlEncode(dt2.Rows[i][j].ToString()) + "</div> </div></td>");
                    }
                }
            }
            _html.Append("</tr>");
        }

        _html.Append("</tbody>");
        _html.Append("</table>");
        divvalue = _html.ToString();

        // Both counts report every fetched row, not just the current page, and neither includes
        // the statistics row.
        litAllCount.Text = table.Rows.Count.ToString();
        this.countLabelRecord.Text = table.Rows.Count.ToString();

    }




    /// <summary>

    /// 添加数据

    /// </summary>

    protected void addBtn_Click(object sender, EventArgs e)
    {



        // Opens the entry form in add mode with id -1, passing js, year and table along and naming
        // this page as the return url.
        string js = Request.Params["js"];

        string tableName = Request.Params["table"];

        string year = Request.Params["year"];

        string url = @"DA_InfoCollect.aspx?year=" + year + "&flag=add" + "&table=" + tableName + "&js=" + js + "&url=PermissionListMX.aspx&id=-1";

        Response.Redirect(url);

    }



    /// <summary>

    /// 返回主页面

    /// </summary>




    protected void goBackBtn_Click(object sender, EventArgs e)
    {

        // Returns to PermissionList with the same year and js values.
        string js = Request.Params["js"];

        string year = Request.Params["year"];

        string url = "PermissionList.aspx?year=" + year + "&js=" + js;



        Response.Redirect(url);

    }



    /// <summary>

    /// 删除数据
    /// </summary>
    /// 
    /// <param name="table">表名</param>
    /// <param name="id">对应的ID</param>
    /// <returns></returns>
    [System.Web.Services.WebMethod]
    public static string DelData(string table, string id)
    {
        // A static page method called from script; it returns "err" unless CanDelData allows the
        // table. An id ending in _Lin has the suffix stripped and the delete goes to the _Lin
        // table. Example: "15_Lin" on table T deletes row 15 of T_Lin and returns "15".
        if (!CanDelData(table))
        {
            return "err";
        }

        if (id.Contains("_Lin"))
        {
            id = id.Replace("_Lin", "");
            table = table + "_Lin";
        }

        GetEditPermissionDA geteditpermission = new GetEditPermissionDA();

        bool flag = geteditpermission.delData(table, id);


        if (flag)
        {

            return id;

        }

        else
        {
            return "err";

        }
    }



    protected void BatchImportBtn_Click(object sender, EventArgs e)
    {

        string tableName = Request.Params["table"];
        // Replace-mode import: repete "1" lets ExcelImportTable clear the user's earlier rows per
        // form. Both count branches do the same thing; isMulTt only chooses biaodanleixing, "0"
        // for tables whose isMulTt is "0" and "1" otherwise.
        string isMulTt = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getIsMultirowTable(tableName);
        if (isMulTt.Equals("0"))
        {
            int count = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getCountIsEditTable(tableName);
            if (count > 0)
            {
                ExcelImportTable("1", "0");
                return;
            }
            else
            {
                ExcelImportTable("1", "0");
                return;
            }
        }
        else
        {
            ExcelImportTable("1", "1");
            return;
        }

    }




    /// <summary>
    /// Reads the uploaded workbook region by region, as described by the template rows for this
    /// table. Each region becomes SQL through ExcelHelper.ImportAndExports, and the statements run
    /// together through ImportSql. repete "1" adds the replace step for each form; biaodanleixing
    /// "0" keeps only the first statement.
    /// </summary>
    private void ExcelImportTable(string repete, string biaodanleixing)
    {
        LANBEREX.DORTELOR.BL.DA_BaseManagerBL baseBL = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL();
        CurrentSchool cs = baseBL.Get_CurrentInfo();
        ImportAndExport impport = new ImportAndExport();
        List<ExcelTable> listexceltable = new List<ExcelTable>();
        string tablename = Request.Params["table"];

        string path = Server.MapPath(@"../") + "ExcelTemplate/Upload/";
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        // After an .xls, .xlsx or .xlsm extension check, the upload is saved under its own
        // lowercased name in ExcelTemplate/Upload.
        string m_strFilePath = path + FileImport.FileName.ToLower();

        if (string.IsNullOrEmpty(FileImport.FileName) || (Path.GetExtension(m_strFilePath) != ".xls" && Path.GetExtension(m_strFilePath) != ".xlsx" && Path.GetExtension(m_strFilePath) != ".xlsm"))
        {
            MessageBox.Show(this, "请上传正确Excel表", AlertType.Warning, "SaveCallBack");
        }
        else
        {
            // The sheet name is the template's tablename for this table; if there is no template
            // row, the upload is refused before it is saved.
            DataTable bianhaoSheetName = impport.getListByBiaodan(tablename.ToString());
            string sheelName = string.Empty;
            if (bianhaoSheetName.Rows.Count > 0)
            {
                sheelName = bianhaoSheetName.Rows[0]["tablename"].ToString();
            }
            else
            {
                MessageBox.Show(this, "请上传正确Excel表", AlertType.Warning, "SaveCallBack");
                return;
            }
            string sheetName = sheelName;
            FileImport.SaveAs(m_strFilePath);
            string sheetNamenew = string.Empty;

            DataTable dt = impport.getTableInfoByTableName(sheetName);
            string userloginName = this.getUser().LoginName;
            string username = string.Empty;
            // Administrators import with an empty 录入人, unlike the "admin" used when listing.
            if (userloginName == "sadmin" || userloginName == "radmin")
            {
                username = "";
            }
            else
            {
                username = this.getUser().UserID.ToString();
            }
            if (dt.Rows.Count > 0)
            {

                DataTable data = new DataTable();
                LANBEREX.DORTELOR.BL.DA_BaseManagerBL baseCurSch = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL();
                CurrentSchool cur = baseCurSch.Get_CurrentInfo();
                List<string> i_str = new List<string>();
                List<string> list_str = new List<string>();
                //模板中的每个表单: 读出它的区域, 写成插入它的表的语句
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    try
                    {

                        string dt_type = dt.Rows[i]["表单类型"].ToString().Trim();
                        sheetNamenew = dt.Rows[i]["表单名称"].ToString().Trim();
                        string isRowUsertalbe = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getISRowUserTable(tablename);
                        // Type "0" forms on tables whose isrow is "0" accept only one owner:
                        // existing data entered by a different 录入人 stops the import and deletes
                        // the upload.
                        if (dt_type == "0" && isRowUsertalbe == "0") //表单类型为纵式不需要显示列表是否提示
                        {
                            DataSet dscountTable = new LANBEREX.DORTELOR.DA.TemplateDA().getTableHaveList(sheetNamenew);
                            if (dscountTable != null && dscountTable.Tables[0].Rows.Count > 0 && dscountTable.Tables[0].Rows[0]["录入人"].ToString() != username)
                            {
                                MessageBox.Show(this, "该表已经存在数据", AlertType.Warning, "SaveCallBack");
                                File.Delete(m_strFilePath);
                                return;
                            }
                        }

                        // ReadExceldata also sets truncateTable for this form, which the replace
                        // step below depends on. Any read failure deletes the upload and reports a
                        // wrong workbook.
                        data = ReadExceldata(m_strFilePath, sheetName, dt, data, i);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(this, "请上传正确Excel表", AlertType.Warning, "SaveCallBack");
                        File.Delete(m_strFilePath);
                        return;
                    }

                    if (data != null && data.Rows.Count > 0)
                    {
                        try
                        {
                            List<string> sqls = ExcelHelper.ImportAndExports(sheetNamenew, data, cur.currentSchoolID, cur.currentYear, username, "user");
                            if (repete == "1")
                            {
                                // In replace mode truncatetalbeFirst receives the statements, the
                                // form name from truncateTable and a filter on this user's 录入人
                                // with quotes doubled.
                                impport.truncatetalbeFirst(sqls, truncateTable, "录入人=N'" + username.Replace("'", "''") + "'");
                            }
                            i_str.AddRange(sqls);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(this, "请上传正确Excel表", AlertType.Warning, "SaveCallBack");
                            File.Delete(m_strFilePath);
                            return;
                        }
                    }
                }
                if (biaodanleixing == "0")
                {
                    // Forms of type "0" keep only the first statement; for example, three
                    // collected statements leave one to run.
                    if (i_str.Count > 1)
                    {
                        for (int i = 0; i < 1; i++)
                        {
                            list_str.Add(i_str[i]);
                        }
                    }
                    else
                    {
                        list_str = i_str;
                    }
                }
                else
                {
                    list_str = i_str;
                }

                // The upload folder is cleared before the statements run.
                WinZipHelper.DeleteDirectory(path);
                int result = new ImportAndExport().ImportSql(list_str);
                if (result < 0)
                {
                    // A negative result -n is reported as a problem in row n; for example, -5
                    // produces 第5行.
                    MessageBox.Show(this, "导入失败!请检查文件第" + (-result) + "行数据是否正确", AlertType.Warning, "SaveCallBack");
                    return;
                }
                else
                {
                    string iflinti = string.Empty;
                    for (int i = 0; i < list_str.Count; i++)
                    {
                        // If any statement mentions _Lin, the import reports 数据有误 instead of
                        // success.
                        if (list_str[i].ToString().Contains("_Lin"))
                        {
                            iflinti = "yes";
                        }
                    }
                    if (!string.IsNullOrEmpty(iflinti))
                    {
                        MessageBox.Show(this, "数据有误,请检查错误信息列表", AlertType.Warning, "SaveCallBack");
                        return;
                    }
                    else
                    {
                        MessageBox.Show(this, "导入成功", AlertType.Warning, "SaveCallBack");
                        return;
                    }

                }

            }
            else
            {
                MessageBox.Show(this, "请上传正确Excel表", AlertType.Warning, "SaveCallBack");
                File.Delete(m_strFilePath);
                return;
            }
        }
    }

    private DataTable ReadExceldata(string file, string sheetName, DataTable dt, DataTable data, int j)
    {


        // Template values for form j: start row, start column index and column count.
        int RowStartIndex2 = int.Parse(dt.Rows[j]["RowStartIndex2"].ToString());
        int CellStartIndex2 = int.Parse(dt.Rows[j]["CellStartIndex2"].ToString());
        int CellCount2 = int.Parse(dt.Rows[j]["CellCount2"].ToString());
        string sheelNameNew = dt.Rows[j]["SheelName"].ToString().Trim();
        // ExcelImportTable's replace step depends on this side effect.
        truncateTable = dt.Rows[j]["表单名称"].ToString().Trim();
        string dt_type = dt.Rows[j]["表单类型"].ToString().Trim();
        ExcelHelp.ReadOrWriteExcel readExcel = new ExcelHelp.ReadOrWriteExcel(file);
        string zimuStart = readExcel.getZiMu(CellStartIndex2);

        // The end column index is start plus count minus one; for example, start 3 with count 4
        // ends at 6. Both indexes go through getZiMu, and the start gets the start row appended.
        string zimuEnd = readExcel.getZiMu(CellCount2 + CellStartIndex2 - 1);

        if (dt_type == "0")
        {
            // Forms of type "0" also append the start row to the end reference, so the range
            // covers that single row; other forms leave the end without a row.
            zimuEnd = zimuEnd + RowStartIndex2;
        }

        // BeginRead reads from the sheet name passed in, not from the form's SheelName.
        data = readExcel.BeginRead(zimuStart + RowStartIndex2, zimuEnd, sheetName);

        return data;
    }




    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // Next relies on the link being hidden on the last page. The sort is rebuilt from the
        // hidden fields because sqlOrderWhere does not survive postbacks.
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameStr = Hid_name.Value;
        string Hid_PaixuStr = Hid_Paixu.Value;

        if (!string.IsNullOrEmpty(Hid_nameStr) && !string.IsNullOrEmpty(Hid_PaixuStr))
        {
            sqlOrderWhere = Hid_nameStr + " " + Hid_PaixuStr;
        }
        InitData(sqlOrderWhere, "", infoType);
    }



    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameStr = Hid_name.Value;
        string Hid_PaixuStr = Hid_Paixu.Value;

        if (!string.IsNullOrEmpty(Hid_nameStr) && !string.IsNullOrEmpty(Hid_PaixuStr))
        {
            sqlOrderWhere = Hid_nameStr + " " + Hid_PaixuStr;
        }
        InitData(sqlOrderWhere, "", infoType);
    }



    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameStr = Hid_name.Value;
        string Hid_PaixuStr = Hid_Paixu.Value;

        if (!string.IsNullOrEmpty(Hid_nameStr) && !string.IsNullOrEmpty(Hid_PaixuStr))
        {
            sqlOrderWhere = Hid_nameStr + " " + Hid_PaixuStr;
        }
        InitData(sqlOrderWhere, "", infoType);
    }



    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        // Uses the page count that the previous render wrote into endPage.
        litCurrPage.Text = endPage.Text;
        txtCurrPage.Value = litCurrPage.Text;
        string Hid_nameStr = Hid_name.Value;
        string Hid_PaixuStr = Hid_Paixu.Value;

        if (!string.IsNullOrEmpty(Hid_nameStr) && !string.IsNullOrEmpty(Hid_PaixuStr))
        {
            sqlOrderWhere = Hid_nameStr + " " + Hid_PaixuStr;
        }
        InitData(sqlOrderWhere, "", infoType);
    }



    protected void btnGoPage_Click(object sender, EventArgs e)
    {

        int page;
        // Non-numeric input leaves everything as it was, and no render happens.
        if (!int.TryParse(txtCurrPage.Value.Trim(), out page)) return;
        litCurrPage.Text = page.ToString();
        string Hid_nameStr = Hid_name.Value;
        string Hid_PaixuStr = Hid_Paixu.Value;

        if (!string.IsNullOrEmpty(Hid_nameStr) && !string.IsNullOrEmpty(Hid_PaixuStr))
        {
            sqlOrderWhere = Hid_nameStr + " " + Hid_PaixuStr;
        }
        InitData(sqlOrderWhere, "", infoType);
    }
    protected void btnSeach_Click(object sender, EventArgs e)
    {

        // A new search starts at page 1 and drops any sort.
        litCurrPage.Text = "1";

        InitData(string.Empty, "", infoType);
    }


    protected void DelAllBtn_Click(object sender, EventArgs e)
    {
        Users user = this.getUser();
        string tablename = Request.Params["table"].Replace("'", "").Replace("--", "");
        // Removes only rows this user entered for the current school and year, both read from 当前学校
        // inside the query; error mode targets the _Lin table. Both outcomes re-render.
        string where = " and [录入人]='" + user.UserID.ToString() + "' and [学校代码]=(select top(1)CurrentSchoolID from 当前学校) and [学年]=(select top(1)CurrentYear from 当前学校)";
        string type = this.hidinfoType.Value;
        if (type == "0")
        {
            tablename += "_Lin";
        }
        bool flag = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().delallData(tablename, where);
        if (flag)
        {
            InitData("", "", infoType);
        }
        else
        {
            InitData("", "", infoType);
        }
    }

    /// <summary>
    /// Append-mode import: with repete "2" nothing is deleted first. For tables whose isMulTt is
    /// "0", the import is refused when data already exists, counted for the whole table when isrow
    /// is "0" and for this user otherwise.
    /// </summary>
    protected void btnAll_Click(object sender, EventArgs e)
    {
        string tableName = Request.Params["table"];
        string isMulTt = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getIsMultirowTable(tableName);
        if (isMulTt.Equals("0"))
        {
            string isrow = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getISRowUserTable(tableName);
            if (isrow == "0")
            {
                int count = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getCountIsEditTable(tableName);
                if (count > 0)
                {
                    MessageBox.Show(this, "该表已经存在数据,请进行修改", AlertType.Warning, "SaveCallBack");
                    return;
                }
                else
                {
                    ExcelImportTable("2", "0");
                    return;
                }
            }
            else
            {
                int count = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getCountIsEditTableByUser(tableName, this.getUser().UserID.ToString());
                if (count > 0)
                {
                    MessageBox.Show(this, "该表已经存在数据,请进行修改", AlertType.Warning, "SaveCallBack");
                    return;
                }
                else
                {
                    ExcelImportTable("2", "0");
                    return;
                }
            }
        }
        else
        {
            ExcelImportTable("2", "1");
            return;
        }
    }
    /// <summary>
    /// 下载单个报表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAll0_Click(object sender, EventArgs e)
    {

        // Fills this table's Excel template and downloads it under its 编号. Each region's rows come
        // from getExportData, limited to the current school and year and, for non-administrators,
        // to their own rows.
        try
        {


            string tableName = Request.Params["table"];

            string sheetNamebytable = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getSheetNamebyTableName(tableName);

            LANBEREX.DORTELOR.DA.ImportAndExport impport = new LANBEREX.DORTELOR.DA.ImportAndExport();


            DataTable item = impport.getListByBiaodan(tableName.ToString());

            string sheelName = string.Empty;

            string biaoDanMingCheb = string.Empty;
            string biaoDanMingChen = string.Empty;

            if (item.Rows.Count > 0)
            {

                // For example, 编号 "7.6.1" gives the prefix "A7-6-1".
                sheelName = "A" + item.Rows[0]["编号"].ToString().Replace(".", "-");

                biaoDanMingCheb = item.Rows[0]["tablename"].ToString();

                biaoDanMingChen = sheelName + " " + biaoDanMingCheb;
            }
            //获得报表的所有数据
            var path = Server.MapPath(@"../").ToString();

            string downpath = @"/ExcelTemplate/Down/";

            if (!Directory.Exists(Server.MapPath(downpath)))
            {
                Directory.CreateDirectory(Server.MapPath(downpath));
            }

            // The download folder is emptied before each export.
            WinZipHelper.DeleteDirectory(Server.MapPath(downpath));
            string userloginName = this.getUser().LoginName;
            string curSchool2 = impport.getCurrentSchool();
            if (curSchool2 == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }

            // getCurrentSchool returns "school,year", and both parts go into the export filters.
            string snadmin0 = curSchool2.Split(',')[0];

            string yearadmin0 = curSchool2.Split(',')[1];




            LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL bl = new LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL();
            List<ExcelTable> listexceltable = new List<ExcelTable>();
            DataTable dtExcelName = impport.getTableInfoByTableName(biaoDanMingCheb);
            for (int i = 0; i < dtExcelName.Rows.Count; i++)
            {
                int RowStartIndex2 = int.Parse(dtExcelName.Rows[i]["RowStartIndex2"].ToString());
                int CellStartIndex2 = int.Parse(dtExcelName.Rows[i]["CellStartIndex2"].ToString());
                string sheelNameNew = string.Empty;

                DataTable dt = new DataTable();

                if (userloginName == "sadmin" || userloginName == "radmin")
                {
                    dt = impport.getExportData("", dtExcelName.Rows[i]["表单名称"].ToString(), " 学校代码='" + snadmin0 + "' and 学年='" + yearadmin0 + "'", "admin", "");
                }
                else
                {
                    dt = impport.getExportData("", dtExcelName.Rows[i]["表单名称"].ToString(), " 学校代码='" + snadmin0 + "' and 学年='" + yearadmin0 + "' and [录入人]='" + this.getUser().UserID + "' ", "user", "");
                }
                sheelNameNew = biaoDanMingCheb;
                // For some tables, stored department IDs are replaced by names before export; an
                // ID with no match keeps its stored value.
                switch (sheelNameNew)
                {
                    case "开设专业":
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {

                            string xinxi = dt.Rows[k]["所属系部"].ToString();
                            LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA twoxibu = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA();
                            DataSet ds = twoxibu.getDatsetByID(xinxi);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[k]["所属系部"] = ds.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "课程设置":
                    case "校内实践基地":
                    case "校外实践基地":
                    case "应届毕业生信息表":
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {

                            string xibu = dt.Rows[k]["二级院系名称"].ToString();
                            LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA twoxibu = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA();
                            DataSet ds2 = twoxibu.getDatsetByID(xibu);
                            if (ds2.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[k]["二级院系名称"] = ds2.Tables[0].Rows[0]["二级院系"].ToString();
                            }
                        }
                        break;
                    case "校内兼课人员基本情况":
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {

                            string BuMenOne = dt.Rows[k]["任职部门"].ToString();
                            DataSet ds = bl.getBumenDatsetByID(BuMenOne);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[k]["任职部门"] = ds.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "专职教学管理人员基本情况":
                    case "专职学生管理人员基本情况":
                    case "专职招生就业指导人员基本情况":
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {

                            string BuMenOne = dt.Rows[k]["所属部门"].ToString();
                            DataSet ds = bl.getBumenDatsetByID(BuMenOne);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[k]["所属部门"] = ds.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "志愿者":
                    case "红十字会":
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {

                            string BuMenOne = dt.Rows[k]["学校分管部门"].ToString();
                            DataSet ds = bl.getBumenDatsetByID(BuMenOne);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[k]["学校分管部门"] = ds.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                        }
                        break;
                    case "学生社团":
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {

                            string BuMenOne = dt.Rows[k]["登记情况-批准单位（部门）"].ToString();
                            DataSet ds = bl.getBumenDatsetByID(BuMenOne);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[k]["登记情况-批准单位（部门）"] = ds.Tables[0].Rows[0]["部门名称"].ToString();
                            }
                            string BuMenTwo = dt.Rows[k]["学校指导部门"].ToString();
                            DataSet ds2 = bl.getBumenDatsetByID(BuMenTwo);
                            if (ds2.Tables[0].Rows.Count > 0)
                            {
                                dt.Rows[k]["学校指导部门"] = ds2.Tables[0].Rows[0]["部门名称"].ToString();
                            }

                        }
                        break;
                }

                if (dt.Rows.Count > 0 && dt != null)
                {
                    listexceltable.Add(new ExcelTable(RowStartIndex2, CellStartIndex2, dt));
                }
                else
                {
                    // An empty result gets a single column named "0" before it is added, so every
                    // template region receives a table.
                    dt.Columns.Add("0");
                    listexceltable.Add(new ExcelTable(RowStartIndex2, CellStartIndex2, dt));
                }




            }


            // Export is skipped for the sheet A7-6-1招生汇总表, but the download path is still built
            // from the same names.
            if (listexceltable.Count > 0 && sheetNamebytable != "A7-6-1招生汇总表")
            {
                ExcelHelper.ExportExcelData(path, biaoDanMingChen, listexceltable, biaoDanMingCheb);
            }

            //把报表下载到路径下

            string filepath = downpath + sheelName + " " + biaoDanMingCheb + ".xls";

            DownLoad _download = new DownLoad(this);

            string tempName = sheelName + ".xls";

            // The file is sent under the short name, e.g. A7-6-1.xls.
            _download.DownLoadFile2(tempName, filepath);
        }
        catch (Exception ex)
        {
            // The exception text is prepared for a script string. Line breaks are dropped, and
            // backslashes are doubled before quotes are escaped, so the added backslashes are not
            // doubled again.
            base.alert(ex.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\").Replace("\"", "\\\""));
        }
    }

    /// <summary>
    /// 下载压缩包
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Builds the same template as btnAll0 but with an empty table for every region, then zips
        // the Down folder and sends it as <year>_ExcelFiles.zip.
        try
        {
            string tableName = Request.Params["table"];

            string sheetNamebytable = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getSheetNamebyTableName(tableName);

            LANBEREX.DORTELOR.DA.ImportAndExport impport = new LANBEREX.DORTELOR.DA.ImportAndExport();


            DataTable item = impport.getListByBiaodan(tableName.ToString());

            string sheelName = string.Empty;

            string biaoDanMingCheb = string.Empty;
            string biaoDanMingChen = string.Empty;

            if (item.Rows.Count > 0)
            {

                sheelName = "A" + item.Rows[0]["编号"].ToString().Replace(".", "-");

                biaoDanMingCheb = item.Rows[0]["tablename"].ToString();

                biaoDanMingChen = sheelName + " " + biaoDanMingCheb;
            }

            string path1 = Server.MapPath("~/").ToString();

            string path = path1 + "/ExcelTemplate/Down/";

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            WinZipHelper.DeleteDirectory(path);
            string userloginName = this.getUser().LoginName;
            string curSchool2 = impport.getCurrentSchool();
            if (curSchool2 == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }

            string snadmin0 = curSchool2.Split(',')[0];

            string yearadmin0 = curSchool2.Split(',')[1];





            LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL bl = new LANBEREX.DORTELOR.BL.DA_TwoDepartemtBL();
            List<ExcelTable> listexceltable = new List<ExcelTable>();
            DataTable dtExcelName = impport.getTableInfoByTableName(biaoDanMingCheb);
            for (int i = 0; i < dtExcelName.Rows.Count; i++)
            {
                int RowStartIndex2 = int.Parse(dtExcelName.Rows[i]["RowStartIndex2"].ToString());
                int CellStartIndex2 = int.Parse(dtExcelName.Rows[i]["CellStartIndex2"].ToString());
                string sheelNameNew = string.Empty;
                DataTable dt = new DataTable();


                listexceltable.Add(new ExcelTable(RowStartIndex2, CellStartIndex2, dt));


            }
            if (listexceltable.Count > 0 && sheetNamebytable != "A7-6-1招生汇总表")
            {
                ExcelHelper.ExportExcelData(path1, biaoDanMingChen, listexceltable, biaoDanMingCheb);
            }
            WinZipHelper.ZipFile(path, path + "Down.zip");

            Response.Clear();
            Response.ContentType = "application/x-zip-compressed";
            Response.AddHeader("Content-Disposition", "attachment;filename=" + yearadmin0 + "_ExcelFiles.zip");

            string filepath = path + "Down.zip";
            Response.TransmitFile(filepath);
            Response.Flush();
            // SuppressContent and CompleteRequest end the request after the zip without
            // Response.End, so no page markup follows it.
            Response.SuppressContent = true;
            Context.ApplicationInstance.CompleteRequest();


        }
        catch (Exception ex)
        {
            base.alert(ex.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\").Replace("\"", "\\\""));
        }
    }



    protected void lbOrder_Click(object sender, EventArgs e)
    {
        // Only the jump box is reset; litCurrPage keeps the current page while the new sort
        // applies.
        txtCurrPage.Value = "1";
        string Hid_nameStr = Hid_name.Value;
        string Hid_PaixuStr = Hid_Paixu.Value;

        if (!string.IsNullOrEmpty(Hid_nameStr) && !string.IsNullOrEmpty(Hid_PaixuStr))
        {
            sqlOrderWhere = Hid_nameStr + " " + Hid_PaixuStr;
        }
        InitData(sqlOrderWhere, "", infoType);
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        txtCurrPage.Value = "1";
        litCurrPage.Text = "1";
        string Hid_nameStr = Hid_name.Value;
        string Hid_PaixuStr = Hid_Paixu.Value;

        if (!string.IsNullOrEmpty(Hid_nameStr) && !string.IsNullOrEmpty(Hid_PaixuStr))
        {
            sqlOrderWhere = Hid_nameStr + " " + Hid_PaixuStr;
        }
        // "all" renders every row on a single page.
        InitData(sqlOrderWhere, "all", infoType);
    }

    protected void txtPageSize_TextChanged(object sender, EventArgs e)
    {
        // Re-renders with the new page size on the current page, without the sort.
        InitData("", "", infoType);
    }
    protected void error_info_Click(object sender, EventArgs e)
    {
        infoType = "0";
        // Both the field and hidinfoType are set, so Page_Load keeps the mode on later postbacks.
        hidinfoType.Value = "0";
        InitData("", "", infoType);
    }
    protected void normal_info_Click(object sender, EventArgs e)
    {
        infoType = "1";
        hidinfoType.Value = "1";
        InitData("", "", infoType);
    }

    /// <summary>
    /// InitData sets this to "no" for the tables it renders at full width; for all other tables it
    /// stays empty.
    /// </summary>
    protected string iscopytalbe = "";
   
    
}
