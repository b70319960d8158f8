/*
 * Lists, searches, pages, sorts, imports, exports, deletes and audits the rows of one data table,
 * which is named by the "table" request parameter, for the current school and year. A first
 * non-Ajax load and nearly every postback handler end in getDataList. That method queries the
 * rows, builds the grid HTML by hand and hides or shows buttons according to the user's role and
 * the table's settings. Ajax requests are told apart by the posted "flag"; they take a shorter
 * path through getajax or the data-access classes and then end the response. The session-backed
 * infoType chooses between the normal table and its "_Lin" error table, and dataDelte keeps the
 * last full query result so that bulk delete and audit work on it. Excel import runs
 * ExcelImportTable, which calls ReadExceldata for each sheet; ReadExceldata has to run first
 * because it sets truncateTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.DA;
using log4net;
using System.Data;
using LANBEREX.Common;
using ExtendFunctions;
using LANBEREX.DORTELOR.Entity;
using System.Text;
using System.Reflection;
using LANBEREX.DORTELOR.BL;

public partial class teacher_Data_LookFor : BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Order clause in the form "column direction", built from Hid_name and Hid_Paixu by the
    /// paging, sort and delete handlers. It is only sent to getDataList when both hidden values are
    /// non-empty; otherwise it stays empty and no explicit order is used.
    /// </summary>
    private string sqlOrderWhere = string.Empty;
    /// <summary>
    /// Holds the order clause that getDataList last accepted. When rendering the header, a column
    /// whose name appears in it gets a red link, which marks the active sort column. It is only set
    /// when a non-empty, accepted order clause arrives.
    /// </summary>
    private string tableZiduan = string.Empty;
    /// <summary>
    /// Form name of the sheet ReadExceldata read last. ExcelImportTable reads it after each
    /// ReadExceldata call and passes it to truncatetalbeFirst, so it must not be read before a
    /// sheet has been processed.
    /// </summary>
    private string truncateTable = string.Empty;
    /// <summary>
    /// 当前用户
    /// </summary>
    protected string deuserid = string.Empty;
    /// <summary>
    /// Receives the raw "table" parameter on a first non-Ajax load so the markup can use it.
    /// </summary>
    protected string htmltable = string.Empty;
    /// <summary>
    /// Set to "radmin" only when that login opens the page; every other login leaves it empty.
    /// </summary>
    protected string loginname = string.Empty;

    protected string displaycolum = "";

    private TemplateDA T = new TemplateDA();

    /// <summary>
    /// Label text for the markup. It is "一级审核" for a first- or second-level auditor with a DepName,
    /// or "二级审核" for one whose ErJiYuanxi is set and is not "admin". Otherwise it stays empty.
    /// </summary>
    protected string AuditLevel = string.Empty;

    /// <summary>
    /// Logger keyed to this page type. The catch blocks in Page_Load and getDataList write only the
    /// exception message to it, at Info level.
    /// </summary>
    private  log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// 基础管理表的表名
    /// </summary>
    protected string ttablename = string.Empty;
    /// <summary>
    /// Chooses which table variant is shown. "0" means the "_Lin" error table and "1" the normal
    /// table. The property is static, but the value lives in the session under its own key, so each
    /// user has an independent value, and a current HttpContext is needed. When nothing is stored,
    /// an empty string is returned, which every comparison treats as the normal view.
    /// </summary>
    public static string infoType
    {
        get { object v = HttpContext.Current.Session["LookFor_infoType"]; return v == null ? string.Empty : v.ToString(); }
        set { HttpContext.Current.Session["LookFor_infoType"] = value; }
    }
    /// <summary>
    /// Full query result from the latest getDataList or getajax call, kept in the session.
    /// delAllBtn_Click and btShenhe_Click pass it to the data layer, so they act on every row of
    /// the last query, not only the visible page. When nothing is stored, a new empty DataTable is
    /// returned without being saved.
    /// </summary>
    public static DataTable dataDelte
    {
        get { DataTable v = HttpContext.Current.Session["LookFor_dataDelte"] as DataTable; return v ?? new DataTable(); }
        set { HttpContext.Current.Session["LookFor_dataDelte"] = value; }
    }

    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only a first request does work here. Postbacks come in through the button and
        // text-change handlers below, and each of them calls getDataList itself.
        if (!IsPostBack)
        {
            try
            {
                // Ajax calls pick an action by the posted "flag". Every matched case writes a bare
                // result and calls Response.End, so no page markup is sent. An unknown flag
                // renders nothing.
                if (CommonTent.IsAjaxRequest())
                {
                    // Rows per page for the Ajax list, read from the "pageSize" setting. A missing
                    // or non-numeric setting makes int.Parse throw, and the catch below logs it.
                    int numPerPage = int.Parse(Utils.getConfigValue("pageSize"));//配置文件中pagesize设置数据显示的行数
                    string flag = CommonTent.RequestForm("flag");
                    switch (flag)
                    {
                        // Batch delete. The ids come as a comma list in "logArr", and the result
                        // written back is the boolean returned by delPiliangData, passed together
                        // with the current user id.
                        case "batchdelete":
                            deuserid = getUser().UserID.ToString();
                            GetEditPermissionDA deletegetEditPermissionDA = new GetEditPermissionDA();
                            string deletetableName = CommonTent.RequestForm("TableName");
                            //批量删除
                            string deletelogArr = CommonTent.RequestForm("logArr");
                            // Removes the trailing comma from the id list. If any id carries
                            // "_Lin", the table name gets a "_Lin" suffix once and the suffix is
                            // stripped from the ids. For example, "12_Lin,13_Lin," with table "T"
                            // becomes table "T_Lin" and ids "12,13".
                            string deletedidArr = StringPlus.DelLastChar(deletelogArr, ",");
                            if (deletedidArr.Contains("_Lin"))
                            {
                                if (!deletetableName.Contains("_Lin"))
                                {
                                    deletetableName = deletetableName + "_Lin";
                                }
                            }
                            bool bl = deletegetEditPermissionDA.delPiliangData(deletetableName, deletedidArr.Replace("_Lin",""),deuserid);
                            Response.Write(bl);
                            Response.End();
                            break;
                        // Batch audit. The posted "TableName" is used as the table and the posted
                        // "deuserid" replaces the field. Only when no id carries "_Lin" is each id
                        // passed to shenheanniu; error-table ids are not audited.
                        case "batchsh":
                            deuserid = CommonTent.RequestForm("deuserid");
                            TemplateDA tepshenhe = new TemplateDA();
                            string shzt = CommonTent.RequestForm("TableName");
                            string shlogArr = CommonTent.RequestForm("logArr");
                            string shdidArr = StringPlus.DelLastChar(shlogArr, ",");
                            if (shdidArr.Contains("_Lin"))
                            {
                                if (!shzt.Contains("_Lin"))
                                {
                                    shzt = shzt + "_Lin";
                                }
                            }
                            else
                            {
                                // Audits the ids one at a time. shenheanniu decides per call
                                // whether the user may audit, so an id list from a user without an
                                // audit level makes no update.
                                string[] idarryy;
                                idarryy = shdidArr.Split(',');
                                for (int i = 0; i < idarryy.Length; i++)
                                {
                                    shenheanniu(ExtendFunc.SafeToString(idarryy[i], ""), shzt, "", tepshenhe);
                                }
                            }

                            Users shUser = getUser();
                            // The reply is true only when no "_Lin" id was sent, the user is a
                            // first- or second-level auditor, and the user has a DepName or an
                            // ErJiYuanxi other than "admin". These are the same conditions under
                            // which shenheanniu writes, so the reply says whether the audits were
                            // attempted.
                            bool shOk = !shdidArr.Contains("_Lin") && (shUser.AuditLevel == UserLevelEnum.FirstLevel || shUser.AuditLevel == UserLevelEnum.SecondLevel) && (!string.IsNullOrEmpty(shUser.DepName) || (!string.IsNullOrEmpty(shUser.ErJiYuanxi) && shUser.ErJiYuanxi != "admin"));
                            Response.Write(shOk);
                            Response.End();
                            break;
                        // Returns rendered table rows for one page. The posted "count" is the
                        // number the first row is labelled after (count + 1), and "pageindex" is
                        // 1-based. A non-numeric value makes int.Parse throw, and the exception is
                        // logged.
                        case "getlist":
                            //获取列表数据
                            int count = int.Parse(CommonTent.RequestForm("count"));
                            int pageindex = int.Parse(CommonTent.RequestForm("pageindex"));
                            string table = CommonTent.RequestForm("tablename");
                            GetEditPermissionDA getEditPermissionDAgetfile = new GetEditPermissionDA();
                            string list = getajax(table, getEditPermissionDAgetfile.getCurrentYear(), numPerPage, pageindex, count);
                            Response.Write(list);
                            Response.End();
                            break;
                        // Saves a new sort value for one row, then re-renders page 1 with count 1,
                        // so the first returned row is labelled 2 when it has no 排序 value.
                        case "updatetablepaixu":
                            //修改排序
                            string tablepwwenamme = CommonTent.RequestForm("TableName");
                            string jidchuori = CommonTent.RequestForm("id");
                            string orderstr = CommonTent.RequestForm("value");
                            GetEditPermissionDA updatetableori = new GetEditPermissionDA();
                            updatetableori.Updatetableorderbyid(tablepwwenamme, jidchuori, orderstr);
                            GetEditPermissionDA getEditPermissionDAgetfileupdate = new GetEditPermissionDA();
                            string listchuli = getajax(tablepwwenamme, getEditPermissionDAgetfileupdate.getCurrentYear(), numPerPage, 1, 1);
                            Response.Write(listchuli);
                            Response.End();
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // A fresh page load always starts on the normal table, even if the session
                    // still held "0" from an earlier visit to the error list.
                    infoType = "1";
                    TemplateDA T = new TemplateDA();

                    //获取当前表的表名称
                    GetEditPermissionDA getEditPermissionDA = new GetEditPermissionDA();
                    string tablename = Request.Params["table"];
                    htmltable = tablename;

                    // getTableMingcheng gives the display name for the header label; the raw table
                    // name is what the rest of the page uses.
                    lblTable.Text = "表名称：" + getEditPermissionDA.getTableMingcheng(tablename) + "&nbsp;&nbsp;";

                    // For the listed tables, the add, edit and copy buttons get table-specific
                    // captions. For the last group the add button is hidden and only copy-add
                    // stays.
                    switch (tablename)
                    {
                        case "经费收入学费收入":
                            EditBtn.Value = "编辑";
                            addBtn.Text = "添加自定义学生类别";
                            copyAddBtn.Value = "复制已定义学生类别";
                            break;
                        case "经费支出教学改革及研究":
                        case "经费支出师资建设":
                            EditBtn.Value = "编辑";
                            addBtn.Text = "添加自定义项目名称";
                            copyAddBtn.Value = "复制添加已定义项目名称";
                            break;
                        case "奖助学情况":
                        case "质量工程":
                        case "学生获奖情况":
                            addBtn.Attributes.Add("style", "display:none");
                            EditBtn.Value = "编辑";
                            copyAddBtn.Value = "复制添加已定义项目子类";
                            break;
                        default:
                            break;
                    }
                    LANBEREX.DORTELOR.Entity.Users user = getUser();
                    string uDepName = user.DepName;
                    string uErJiYuanxi = user.ErJiYuanxi;
                    // Only a first- or second-level auditor gets an audit label. A DepName takes
                    // precedence over ErJiYuanxi, and an ErJiYuanxi of "admin" gets no label.
                    if (user.AuditLevel == LANBEREX.DORTELOR.Entity.UserLevelEnum.FirstLevel || user.AuditLevel == LANBEREX.DORTELOR.Entity.UserLevelEnum.SecondLevel)
                    {
                        if (!string.IsNullOrEmpty(uDepName))
                        {
                            AuditLevel = "一级审核";
                        }
                        else if (!string.IsNullOrEmpty(uErJiYuanxi))
                        {
                            if (uErJiYuanxi != "admin")
                            {
                                AuditLevel = "二级审核";
                            }
                        }
                    }
                    hidUserType.Value = user.LoginName;
                    CurrentSchool currentSchooly1 = new DA_BaseManagerBL().Get_CurrentInfo();
                    // When the school's current record is marked "r" (read-only), every editing
                    // control is hidden, except for users whose IsAppoint is set.
                    if (currentSchooly1.readOnly == "r" && !user.IsAppoint)
                    {
                        div_top.Attributes.Add("style", "display:none;");
                        addBtn.Attributes.Add("style", "display:none;");
                        DelBtn.Attributes.Add("style", "display:none;");
                        copyAddBtn.Attributes.Add("style", "display:none;");
                        delAllBtn.Attributes.Add("style", "display:none;");
                        piliangdelete.Attributes.Add("style", "display:none;");
                    }
                    // Matching is on LoginName. "sadmin" and "admin" see the import area and lose
                    // the audit button. "radmin" sees import but loses every editing button and is
                    // flagged in loginname.
                    switch (user.LoginName)
                    {
                        case "sadmin":
                        case "admin":
                            tableImport.Attributes.Add("style", "display:block;");
                            btShenhe.Visible = false;
                            break;
                        case "radmin":
                            tableImport.Attributes.Add("style", "display:block;");
                            sadmin_r.Attributes.Add("style", "display:none;");
                            addBtn.Attributes.Add("style", "display:none;");
                            DelBtn.Attributes.Add("style", "display:none;");
                            EditBtn.Attributes.Add("style", "display:none;");
                            copyAddBtn.Attributes.Add("style", "display:none;");
                            delAllBtn.Attributes.Add("style", "display:none;");
                            piliangdelete.Attributes.Add("style", "display:none;");
                            loginname = "radmin";
                            break;
                    }

                    // Names containing "View_" refer to views, so every control that changes,
                    // imports or filters data is hidden. The later visibility rules in getDataList
                    // cannot show these again because they only hide.
                    if (tablename.Contains("View_"))
                    {
                        div_top.Attributes.Add("style", "display:none;");
                        addBtn.Attributes.Add("style", "display:none;");
                        DelBtn.Attributes.Add("style", "display:none;");
                        EditBtn.Attributes.Add("style", "display:none;");
                        copyAddBtn.Attributes.Add("style", "display:none;");
                        ViewBtn.Attributes.Add("style", "display:none;");
                        delAllBtn.Attributes.Add("style", "display:none;");
                        piliangdelete.Attributes.Add("style", "display:none;");
                        tableImport.Attributes.Add("style", "display:none;");
                        error_info.Attributes.Add("style", "display:none;");
                        normal_info.Attributes.Add("style", "display:none;");
                        find_span.Attributes.Add("style", "display:none;");
                        btShenhe.Attributes.Add("style", "display:none;");
                    }
                    string year = Request.Params["year"];
                    txtYear.Value = year;
                    string currYear = new DA_BaseManagerBL().Get_CurrentInfo().currentYear;
                    // The school's edit flag is lower-cased before it reaches the client field, so
                    // script checks compare against lower-case text.
                    txtEditAble.Value = new GetEditPermissionDA().getSchoolEditFlag(user.SchoolID).ToLower();

                    txtTable.Value = tablename;
                    // Restores the page number that getDataList saved in the session, so returning
                    // to this page lands on the page last viewed. An empty or missing value leaves
                    // the default.
                    if (Session["mxpageIndex"] != null && Session["mxpageIndex"].ToString() != "")
                    {
                        litCurrPage.Text = Session["mxpageIndex"].ToString();
                    }
                    // Renders the grid without ordering and with normal paging. Page_Load set
                    // infoType to "1" just above, so this call shows the normal table.
                    getDataList("", "", infoType);
                }
            }
            catch (Exception ex)
            {
                // Any failure in either branch is logged and the request ends with whatever was
                // rendered so far.
                log.Info(ex.Message);
            }
        }
    }

    /// <summary>
    /// 获取表数据
    /// </summary>
    private void getDataList(string Orderwhere, string allOr, string infotype)
    {
        // Builds the whole grid for the current table. In order, it sets per-table display flags,
        // decides button visibility, applies search, department and order filters, queries the
        // rows into dataDelte, optionally inserts a totals row, slices out the current page, and
        // writes thead/tbody HTML into tableContainer. Orderwhere is a "column direction" clause,
        // a non-empty allOr shows all rows on one page, and infotype only affects the order-number
        // input and the list title. Any exception is logged and leaves a partial render.
        try
        {
            string tablename = Request.Params["table"];//当前编辑的表，表名
            ttablename = tablename;
            txtTable.Value = tablename;

            GetEditPermissionDA getEditPermissionDA = new GetEditPermissionDA();
            DA_TwoDepartemtBL daBL = new DA_TwoDepartemtBL();

            // For these tables the client column-display option is set to "no"; the second group
            // also calls excu113Set on the data-access object.
            switch (tablename)
            {
                case "经费支出基本信息":
                case "校外实习实训基地明细":
                case "阅览室多媒体教室语音室":
                case "校内实践基地明细":
                case "学生获奖情况":
                    hiddisplaycolum.Value = "no";
                    break;
                case "复转军人及退役士兵情况":
                case "在校学生的地区与户口所在地及民族等情况":
                case "招生计划":
                case "现代学徒制":
                case "校办企业情况":
                case "补充2017年9月后开设专业":
                    hiddisplaycolum.Value = "no";
                    getEditPermissionDA.excu113Set();
                    break;
            }

            getEditPermissionDA.getSNbyTableName(tablename);
            //操作之前先判断
            DataSet ForbidDS = new forbid_DA().getAll();
            // copyAddBtn ends up visible only if the table name matches a forbidName row; the loop
            // stops at the first match. If the forbid table has no rows, the button keeps its
            // markup default.
            for (int i = 0; i < ForbidDS.Tables[0].Rows.Count; i++)
            {
                if (tablename.Trim() == ForbidDS.Tables[0].Rows[i]["forbidName"].ToString().Trim())
                {
                    copyAddBtn.Visible = true;
                    break;
                }
                else {
                    copyAddBtn.Visible = false;
                }
            }

            TemplateDA tep = new TemplateDA();
            ImportAndExport import = new ImportAndExport();
            // getCurrentSchool returns a comma-separated string whose first part is the school id.
            // An empty result stops the render with an alert script, so no grid is built.
            string str = import.getCurrentSchool();
            if (str == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }
            string schoolid = str.Split(',')[0];
            string year = Request.Params["year"];
            Label1.Text = "当前编辑的年份：" + getEditPermissionDA.getCurrentYear();
            string where = "1=1";
            Users use = getUser();
            deuserid = use.UserID.ToString();
            // For a table reported as "0" by getIsMultirowTable, getIsEditTable decides per user
            // whether adding is closed. When it returns true, both add buttons are hidden.
            string yanghuformupdate = new GetEditPermissionDA().getIsMultirowTable(tablename);
            if (yanghuformupdate.Equals("0"))
            {
                bool sftianjia = new GetEditPermissionDA().getIsEditTable(tablename, use.UserID.ToString());
                if (sftianjia)
                {
                    copyAddBtn.Attributes.Add("style", "display:none");
                    addBtn.Attributes.Add("style", "display:none");
                }
            }
            // The search filter uses the selected field name and the typed text, with single
            // quotes doubled. The placeholder "请输入关键字" counts as no search. SelectedValue is read
            // here, before selField is rebound further down.
            if (txtSeachData.Text.Trim() != "" && txtSeachData.Text.Trim() != "请输入关键字")
            {
                where = selField.SelectedValue + " like  '%" + txtSeachData.Text.Replace("'", "''") + "%' ";
            }
            string wherestr = "";

            //得到是否是有序表
            string paixu = string.Empty;
            // Reads the table's form settings. toexamine0 to toexamine4 act as per-action
            // permissions for operators, and "排序" equal to "1" marks a table with a manual sort
            // column.
            DataSet ds = new DA_BaseManagerDA().Get_DaForminfobytablename(tablename);
            string toexamine0 = string.Empty;
            string toexamine1 = string.Empty;
            string toexamine2 = string.Empty;
            string toexamine3 = string.Empty;
            string toexamine4 = string.Empty;
            if (ds.Tables[0].Rows.Count > 0 && ds != null)
            {
                toexamine0 = ds.Tables[0].Rows[0]["toexamine0"].ToString();
                toexamine1 = ds.Tables[0].Rows[0]["toexamine1"].ToString();
                toexamine2 = ds.Tables[0].Rows[0]["toexamine2"].ToString();
                toexamine3 = ds.Tables[0].Rows[0]["toexamine3"].ToString();
                toexamine4 = ds.Tables[0].Rows[0]["toexamine4"].ToString();
                paixu = ds.Tables[0].Rows[0]["排序"].ToString();
            }
            // Only operators are restricted by the toexamine values. An empty value hides: 0 the
            // add and copy buttons, 1 view, 2 edit, 3 the import buttons, and 4 every delete
            // button.
            if (use.UserType == LANBEREX.DORTELOR.Entity.UserTypeEnum.Operator)
            {
                if (string.IsNullOrEmpty(toexamine0))
                {
                    copyAddBtn.Attributes.Add("style", "display:none");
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
                    piliangdelete.Attributes.Add("style", "display:none");
                    delAllBtn.Attributes.Add("style", "display:none");
                    DelBtn.Attributes.Add("style", "display:none");
                }
                // Note the lower-case secondLevel member here, unlike the SecondLevel used
                // elsewhere in this page; operators at that level lose the audit button.
                if (use.AuditLevel == UserLevelEnum.secondLevel)
                {
                    btShenhe.Visible = false;
                }
                //检查授权
                LANBEREX.DORTELOR.DA.DA_Authority Authority = new LANBEREX.DORTELOR.DA.DA_Authority();
                string depStr = use.DepName;//取出登陆者所属部门
                string erjiYuanxi = use.ErJiYuanxi;
                if (!String.IsNullOrEmpty(depStr))
                {
                    Authority.getRoleByDepName(depStr);
                }
                // An operator with an ErJiYuanxi only sees rows of that department. The
                // quote-doubled clause is appended to the query filter and, renamed to "二级院系", to
                // the totals filter.
                if (!String.IsNullOrEmpty(erjiYuanxi))
                {
                    wherestr = " and ErJiYuanxi='" + use.ErJiYuanxi.Replace("'", "''") + "'";
                }
            }
            //解析菜单链接的排序
            string ordersql = string.Empty;
            bool sftj = false;
            if (!string.IsNullOrEmpty(Orderwhere) && (Orderwhere.IndexOfAny(new char[] { '\'', ';', '(', ')', ',' }) >= 0 || Orderwhere.Contains("--") || Orderwhere.Contains("/*")))
            {
                Orderwhere = string.Empty;
            }
            if (!string.IsNullOrEmpty(Orderwhere))
            {
                ordersql = tablename + "." + Orderwhere;
                tableZiduan = Orderwhere;
            }
                
            // 获取每一个字段的名称
            DataTable tableNameDAta = getEditPermissionDA.getTableField(tablename.Replace("'","").Replace("--",""));
            ////排除数据中 验证字段
            for (int datai=0; datai < tableNameDAta.Rows.Count;datai++){
                string tablefield = tableNameDAta.Rows[datai][0].ToString();
                // The "验证" field is removed from the list used for the search dropdown, so it
                // cannot be picked as a search field.
                if (tablefield=="验证")
                {
                    tableNameDAta.Rows[datai].Delete();
                }
            }

            //添加表头数据
            selField.DataTextField = "itemname";
            // The dropdown shows each field's itemname and submits its template value. The audit
            // columns are added only in the normal view, and "录入人" is added in both views.
            selField.DataValueField = "template";
            selField.DataSource = tableNameDAta;
            selField.DataBind();
            // In the error view the "_Lin" table is queried instead. The suffix is removed again
            // after the audit check below, because the width, header and totals lookups use the
            // base name.
            if (infoType == "0")
            {
                tablename += "_Lin";
            }
            else
            {
                selField.Items.Add(new ListItem("审核人", "审核人"));
                selField.Items.Add(new ListItem("审核状态", "审核状态"));
                selField.Items.Add(new ListItem("审核类型", "审核类型"));
            }
            selField.Items.Add(new ListItem("录入人", "录入人"));

            where = where + wherestr;

            // 如果没有排序的情况下 取数据表中的排序字段的值
            if (string.IsNullOrEmpty(ordersql))
            {   
                // With no explicit order, a table whose 排序 setting is "1" is ordered by its "排序"
                // column; other tables get no order clause.
                if (paixu == "1")  //单表 排序
                {
                    ordersql = "排序";
                }
            }

            // The whole result for the school and the "year" parameter is stored in the session as
            // dataDelte. A missing or non-numeric year makes int.Parse throw, and the catch logs
            // it.
            dataDelte = getEditPermissionDA.getDataBySchoolAndTableName(schoolid, tablename, int.Parse(year), where, ordersql);

            DataTable data = dataDelte;
            
            // 当前表数据已审核时不能增加、复制、删除
            int xuhsl = tep.GetShenhezhuangtaiByTableName(tablename);
            // When the count returned for the table is at least the number of fetched rows and
            // there is at least one row, every changing, import and audit control is hidden. For
            // example, 10 rows with a count of 10 lock the table, while an empty table is never
            // locked here.
            if (xuhsl >= dataDelte.Rows.Count && dataDelte.Rows.Count!=0)
            {
                copyAddBtn.Attributes.Add("style", "display:none");
                addBtn.Attributes.Add("style", "display:none");
                DelBtn.Attributes.Add("style", "display:none");
                EditBtn.Attributes.Add("style", "display:none");
                delAllBtn.Attributes.Add("style", "display:none");
                piliangdelete.Attributes.Add("style", "display:none;");
                btnAll.Attributes.Add("style", "display:none");
                BatchImportBtn.Attributes.Add("style", "display:none");
                btShenhe.Visible = false;
            }
             tablename = tablename.Replace("_Lin", "").ToString();
            
            if (data.Rows.Count > 0)//判断数据查询是否为空
            {
                // These three columns are removed before rendering and are therefore never shown;
                // tempData is cloned afterwards so it has the reduced schema.
                data.Columns.Remove("学校代码");
                data.Columns.Remove("二级院系");
                data.Columns.Remove("学年");
                DataTable tempData = data.Clone();
                // litCurrPage holds a 1-based page and currPage is 0-based, so "1" becomes 0. A
                // non-numeric value throws and is logged.
                int currPage=Convert.ToInt32(litCurrPage.Text) - 1;
                #region 判断参数
                #region 单页面求和
                //表格数据量大的使用此方法
                string countSql = " [学校代码]='" + schoolid + "' and [学年]='" + year + "'";
                // Totals are filtered by school, year and, for department operators, the same
                // department clause with the column renamed to "二级院系".
                countSql += wherestr.Replace("ErJiYuanxi", "二级院系");
                DataTable countDT = getEditPermissionDA.getTableCount(tablename, countSql);
                // When totals come back, sftj is set and a first row is added to tempData. It
                // holds the totals for every column that getTableCount also returned, except "序号".
                // This row precedes the page rows and is rendered as the "统计" row.
                if(countDT != null)
                {
                    sftj = true;
                    DataRow countRow = tempData.NewRow();
                    for (int c=0 ;c < tempData.Columns.Count;c++)
                    {
                        if (countDT.Rows.Count > 0 && countDT.Columns.IndexOf(tempData.Columns[c].ColumnName)>-1 && tempData.Columns[c].ColumnName.Trim() != "序号")
                        {
                            countRow[tempData.Columns[c].ColumnName] = countDT.Rows[0][tempData.Columns[c].ColumnName].ToString();
                        }
                    }
                    tempData.Rows.Add(countRow);
                }
                
                #endregion

                //每页显示的行数
                int number = 0;
                int pageSize = 0;
                // Page size priority: show all (allOr set) uses the row count, then the page-size
                // text box, then the "pageSize" setting. A page size of 0, for example from an
                // empty result-less box value "0", would make the modulo below throw
                // DivideByZeroException, which is logged.
                if (!string.IsNullOrEmpty(allOr))
                {
                    pageSize = data.Rows.Count;
                    txtPageSize.Text = pageSize.ToString();
                }
                else if (!string.IsNullOrEmpty(txtPageSize.Text))
                {
                    pageSize = int.Parse(txtPageSize.Text);
                    txtPageSize.Text = pageSize.ToString();
                }
                else
                {
                    pageSize = int.Parse(Utils.getConfigValue("pageSize"));
                    txtPageSize.Text = Utils.getConfigValue("pageSize");
                }
                //取出当前页的数据
                for (int c = 0; c < data.Rows.Count; c++)
                {
                    // number counts pages as rows pass: it increments at every multiple of
                    // pageSize except row 0. Rows whose page equals currPage are copied. With 40
                    // rows, page size 15 and currPage 1, rows 15 to 29 are copied and number ends
                    // at 2.
                    if (c != 0 && c % pageSize == 0)
                    {
                        number++;
                    }
                    if (number == currPage)
                    {
                        DataRow drow1 = tempData.NewRow();
                        for (int i1 = 0; i1 < tempData.Columns.Count; i1++)
                        {
                            drow1[i1] = data.Rows[c][i1];
                        }
                        tempData.Rows.Add(drow1);
                    }
                }
                #endregion

                if (tablename.Contains("View_"))
                {
                    tableImport.Visible = false;
                    delAllBtn.Visible = false;
                    normal_info.Visible = false;
                    error_info.Visible = false;
                    piliangdelete.Attributes.Add("style", "display:none;");
                }
                
                //跳转菜单链接页面
                btnPerPage.Visible = true;
                // All four paging buttons are shown first, and the first/previous or next/last
                // pairs are then hidden at the edges.
                btnNextPage.Visible = true;
                btnFirstPage.Visible = true;
                btnLastPage.Visible = true;
                // After the loop, number is the last 0-based page, so with 40 rows and a page size
                // of 15 endPage shows 3; with 30 rows it shows 2. A currPage past the last page
                // matches no row, so only the totals row, if any, is rendered.
                endPage.Text = (number + 1).ToString();
                // Remembers the 1-based page for the next fresh load, which Page_Load restores
                // into litCurrPage.
                Session["mxpageIndex"] = currPage + 1;
                if (currPage == 0)
                {
                    btnFirstPage.Visible = false;
                    btnPerPage.Visible = false;
                }
                if (currPage == number)
                {
                    btnNextPage.Visible = false;
                    btnLastPage.Visible = false;
                }

                // 获取当前表是否多行表
                string multirow= getEditPermissionDA.getIsMultirowTable(tablename);
                

                // 当前表的 数字项 列名称
                DataTable tableFieldName = null;
               // Gives, per numeric field, a TableField name and TitileWidth. The header loop uses
               // these to set column minimum widths.
               tableFieldName =  new GetEditPermissionDA().getTableNumField(tablename);



                #region 构建表格
                StringBuilder sbtest = new StringBuilder();
                string widdthszie = string.Empty;
                // The grid is written as raw HTML. Its first header cell carries the select-all
                // checkbox, and each header link calls the client showOrder with the column name.
                sbtest.Append("<table id='datalist' class='table1' border='1'style='min-width:100%;' align='center' cellpadding='0' cellspacing='0'>");
                sbtest.Append("<thead>");
                // An "OrderWidth" setting for the table becomes the min-width of the first column;
                // an empty setting adds no width.
                widdthszie = new GetEditPermissionDA().getTableWidthbyTableName("OrderWidth", tablename);
                if (!string.IsNullOrEmpty(widdthszie))
                {
                    widdthszie = "min-width:" + widdthszie + "px;";
                }
                // The "序号" header link is red only when the accepted order clause mentions "序号".
                if(!string.IsNullOrEmpty(tableZiduan))
                {
                    if (tableZiduan.Contains("序号"))
                    {
                        sbtest.Append("<th " + " align='center' style='background:#f3f3f3;" + widdthszie + "'>" + "<input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\">" + "<a style='color:red;' href=\"javascript:showOrder('序号')\">" + "序号" + "</a></th>");
                    }
                    else
                    {
                        sbtest.Append("<th " + " align='center' style='background:#f3f3f3;" + widdthszie + "'>" + "<input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\">" + "<a href=\"javascript:showOrder('序号')\">" + "序号" + "</a></th>");
                    }
                }
                else
                {
                    sbtest.Append("<th " + " align='center' style='background:#f3f3f3;" + widdthszie + "'>" + "<input type=\"checkbox\" class=\"checkbox\" name=\"allbox\" id=\"ck_0\" onclick=\"selectAll(this)\">" + "<a href=\"javascript:showOrder('序号')\">" + "序号" + "</a></th>");
                }
                // Index of the "序号" column, or -1 if there is none. The body loop skips that
                // column because its value is shown in the first cell instead.
                int isSeriaNumberNull = tempData.Columns.IndexOf("序号");

               
                int Columslength = tempData.Columns.Count;
              
                int columcount = 0;
                for (int i = 0; i < Columslength; i++)
                {
                    // Columns "序号", "角色" and "编号" get no header. The body also skips "角色" and "编号"
                    // cells, and "序号" is shown in the first cell, so headers and cells stay
                    // aligned.
                    if (tempData.Columns[i].ColumnName != "序号" && tempData.Columns[i].ColumnName != "角色" && tempData.Columns[i].ColumnName != "编号")
                    {
                        String btest = "";
                        //  获取数字项的列宽
                        
                            for (int k = 0; k < tableFieldName.Rows.Count; k++)
                            {

                                // The first numeric-field entry whose TableField equals the column
                                // name sets that column's minimum width.
                                if (tableFieldName.Rows[k]["TableField"].ToString().Trim() == tempData.Columns[i].ColumnName.Trim())
                                {
                                    btest = "min-width:" + tableFieldName.Rows[k]["TitileWidth"].ToString().Trim() + "px;";
                                    break;
                                }

                            }
                        ////设置表头宽度
                            columcount++;
                            String fieldName = tempData.Columns[i].ColumnName.ToString();
                            // The header shows the configured field name for the table, looked up
                            // with "View_" removed, or the raw column name when none is
                            // configured.
                            string tableField =   new TemplateDA().gettableTableFieldName(tablename.Replace("View_",""),fieldName);//根据表名取出字段名
                            string header = string.Empty;
                            if (!string.IsNullOrEmpty(tableField))
                            {
                                header = tableField.ToString().Trim();
                            }
                            else
                            {
                                header = tempData.Columns[i].ColumnName.ToString().Trim();
                            }

                            // "录入人" takes its width from the table's "UserWidth" setting, and the
                            // audit type and status columns get a fixed 60px minimum.
                            if (header == "录入人")
                            {
                                widdthszie = new GetEditPermissionDA().getTableWidthbyTableName("UserWidth", tablename);
                                if (!string.IsNullOrEmpty(widdthszie))
                                {
                                    btest = "min-width:" + widdthszie + "px;";
                                }
                            }
                            if (header == "审核类型" || header == "审核状态")
                            {
                                btest = "min-width:60px;";
                            }
                            // "Yanzheng" in a header is shown as "错误提示", and asterisks are removed
                            // from the text.
                            header = header.Replace("Yanzheng", "错误提示");
                            header = header.Replace("*", "");
                            string afds = "#f3f3f3";
                            System.Text.StringBuilder sbld = new System.Text.StringBuilder();
                            sbld.Append(",全日制高职招生数（人）");
                            sbld.Append(",全日制普通高职学历教育在校生总数（人）");
                                sbld.Append(",在校生数（人）-总人数");
                                sbld.Append(",当年招生数（人）合计");
                                sbld.Append(",在校生数（人）合计");
                                sbld.Append(",社会培训（人次）合计");
                            if (sbld.ToString().Contains("," + header))//判断表头列在不在里面
                            {
                                afds = "#f3f3f3";
                            }
                            ////判断指定列 入口参数 以当前表格为准
                            if (!string.IsNullOrEmpty(tableZiduan))
                            {
                                // A column header link is red when the accepted order clause
                                // contains its field name.
                                if (tableZiduan.Contains(fieldName))
                                {
                                    sbtest.Append("<th " + " align='center' style='background:" + afds + ";" + btest + "'>" + "<a style='color:red;' href=\"javascript:showOrder('" + fieldName + "')\">" + header + "</a></th>");
                                }
                                else
                                {
                                    sbtest.Append("<th " + " align='center' style='background:" + afds + ";" + btest + "'>" + "<a href=\"javascript:showOrder('" + fieldName + "')\">" + header + "</a></th>");
                                }
                            }
                            else
                            {
                                sbtest.Append("<th " + " align='center' style='background:" + afds + ";" + btest + "'>" + "<a href=\"javascript:showOrder('" + fieldName + "')\">" + header + "</a></th>");
                            }
                        
                    }
                }

                // Number of rendered data headers, not counting the first checkbox column, for
                // client script use.
                hidColumu.Value = columcount.ToString();


                sbtest.Append("</thead>");
                sbtest.Append("<tbody>");


                // One table row per tempData row, the totals row included. The row id is the "序号"
                // value, with "_Lin" appended in the error view, so client actions can tell error
                // rows apart. SHLX carries the audit type and name carries "录入人".
                for (int i = 0; i < tempData.Rows.Count; i++)
                {
                    string id = string.Empty;
                    string shenheleixing = string.Empty;
                    try
                    {
                        // Tables without "序号" or "审核类型" throw here. The exception is swallowed,
                        // leaving empty values, so the row still renders.
                        id = tempData.Rows[i]["序号"].ToString();
                        shenheleixing = tempData.Rows[i]["审核类型"].ToString();
                    }
                    catch (Exception)
                    {

                    }

                    if (infoType == "0")
                    {
                        id = id + "_Lin";
                    }

                    //定义间隔颜色
                    if (i % 2 == 0)
                    {
                        // In the error view with a totals row, the first row, which is the totals
                        // row, is rendered hidden.
                        if (infoType == "0" && i == 0 && sftj != false)
                        {
                            sbtest.Append("<tr SHLX='" + shenheleixing + "' name='" + tempData.Rows[i]["录入人"].ToString() + "'" + "  " + "style='display:none;;text-align:center;' id='" + id + "' >");
                        }
                        else
                        {
                            sbtest.Append("<tr SHLX='" + shenheleixing + "' name='" + tempData.Rows[i]["录入人"].ToString() + "'" + "  " + "style='text-align:center;' id='" + id + "' >");
                        }
                    }
                    else
                    {
                        sbtest.Append("<tr  SHLX='" + shenheleixing + "' style='text-align:center;' id='" + id + "' name='" + tempData.Rows[i]["录入人"].ToString() + "'>");
                    }

                    // First cell: the totals row shows "统计", and every other row shows a selection
                    // checkbox. In the normal view of a sorted table, the row also gets an
                    // editable order box prefilled from "排序", or from i + 1 when that is empty.
                    // Otherwise the row shows i + 1, its position within tempData, which restarts
                    // on each page.
                    if (sftj && i != 0)
                    {
                        if (infotype == "1" && paixu == "1")
                        {
                            string pa = tempData.Rows[i]["排序"].ToString();
                            if (string.IsNullOrEmpty(pa))
                            {
                                pa = (i + 1).ToString();
                            }
                            sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> <input type=\"text\" id=\"p_" + id + "\" style=\"width:20px\" name=\"ordernum\" value=\"" + pa.ToString() + "\"></td>");
                        }
                        else
                        {
                            sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> " + (i + 1) + "</td>");
                        }
                        
                    }
                    else if (sftj)
                    {
                        sbtest.Append("<td align='center'> 统计</td>");
                    }
                    else
                    {
                        if (infotype == "1" && paixu == "1")
                        {
                            string pa = tempData.Rows[i]["排序"].ToString();
                            if (string.IsNullOrEmpty(pa))
                            {
                                pa = (i + 1).ToString();
                            }
                            sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> <input type=\"text\" id=\"p_" + id + "\" style=\"width:20px\" name=\"ordernum\" value=\"" + pa.ToString() + "\"></td>");
                        }
                        else
                        {
                            sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> " + (i + 1) + "</td>");
                        }
                    }
                    // Each remaining column becomes one cell. The value "-1" renders as an empty
                    // cell, and a value containing "不能为空" gets a red background.
                    for (int j = 0; j < Columslength; j++)
                    {
                        if (isSeriaNumberNull != j)
                        {
                            if (("-1").Equals(tempData.Rows[i][j].ToString()))
                            {
                                sbtest.Append("<td align='center'></td>");
                            }
                            else
                            {
                                string cusues = string.Empty;
                                string strk = tempData.Rows[i][j].ToString();
                                if (strk.Contains("不能为空"))
                                {
                                    cusues = "style=\"background:red;\"";
                                }
                                // The visible text is shortened against a limit taken from
                                // Utils.GetStringLength of the column name. The limit is doubled
                                // when the table has 10 or fewer columns, and the text is cut to
                                // that many characters followed by "...". For example, a limit of
                                // 4 and 8 columns give 8, so a 20-character value shows its first
                                // 8 characters and "...".
                                int sumseriaNumber = Utils.GetStringLength(tempData.Columns[j].ColumnName);
                                // For this one table, text is cut by StringPlus.CutString to 130
                                // with "...", instead of using the column-name rule.
                                if (tablename == "平台未尽事宜有关说明")
                                {
                                    strk = StringPlus.CutString(strk, 130, "...");
                                }
                                else if (Utils.GetStringLength(strk) > sumseriaNumber)
                                {
                                    if (Columslength <= 10)
                                    {
                                        sumseriaNumber = sumseriaNumber * 2;
                                    }
                                    if (sumseriaNumber > (strk.Length))
                                    {
                                        sumseriaNumber = strk.Length;
                                    }
                                    else
                                    {
                                        strk = strk.Substring(0, sumseriaNumber) + "...";
                                    }
                                }
                                // Row number used in the popup heading: the tempData index when a
                                // totals row leads, otherwise index + 1.
                                int selectint = i;
                                if (!sftj)
                                {
                                    selectint = i + 1;
                                }
                                if (tempData.Columns[j].ColumnName != "角色" && tempData.Columns[j].ColumnName != "编号")
                                {
                                    // The full value is HTML-encoded into the title (with
                                    // apostrophes replaced) and into a hidden highslide content
                                    // block. The shortened text is shown, and a click on it opens
                                    // the full value through hs.htmlExpand.
                                    sbtest.Append("<td align='center' title='" + HttpUtility.HtmlEncode(tempData.Rows[i][j].ToString().Replace("'", "‘")) + "' " + cusues + "><div><span onclick=\"return hs.htmlExpand(this, { headingText:'序号为【" + selectint + "】的 " + tempData.Columns[j].ColumnName + " 值为：'})\" style=\"cursor:pointer\">" + HttpUtility.HtmlEncode(strk) + "</span><div  class='highslide-maincontent'>" + HttpUtility.HtmlEncode(tempData.Rows[i][j].ToString()) + "</div> </div></td>");
                                }
                            }
                        }
                    }
                    sbtest.Append("</tr>");
                }
                sbtest.Append("</tbody>");

                sbtest.Append("</table>");
                tableContainer.InnerHtml = sbtest.ToString();

                // Total count is the full query result, not the page and not counting the totals
                // row.
                litAllCount.Text = data.Rows.Count.ToString();
                #endregion
                btn.Visible = true;
            }
            else
            {
                // With no rows, the placeholder replaces the grid and the paging area is hidden.
                tableContainer.InnerHtml = "<div style='width:100%;text-align:center; height:80px; font-size:20px; margin-top:150px;'>暂时没有数据！</div>";
                btn.Visible = false;
            }


            //修改显示错误 正常数据表
            if (infotype == "0")
            {
                // Sets the hidden view flag and the list title to match the view just rendered.
                infotype = "0";
                hidinfoType.Value = "0";
                xianshiErrro.InnerHtml = "错误信息列表";
            }
            else
            {
                infotype = "1";
                hidinfoType.Value = "1";
                xianshiErrro.InnerHtml = "正常信息列表";
            }


        }
        catch (Exception ex)
        {
            log.Info(ex.Message);
        }
    }
    // 增加一条数据
    protected void addBtn_Click(object sender, EventArgs e)
    {
        string tablename = Request.Params["table"];
        string year = Request.Params["year"];

        // Opens the editor in add mode with id -1, passing on year, table and page index.
        string href = "Data_Edit.aspx?year=" + year + "&flag=add&table=" + tablename + "&url=Data_Edit.aspx&id=-1" + "&pageIndex=" + Request.Params["pageIndex"]; ;
        Response.Redirect(href);
    }

    /// <summary>
    /// 删除一条数据
    /// </summary>
    /// <param name="table">表id</param>
    /// <param name="id">数据id</param>
    /// <returns></returns>
     [System.Web.Services.WebMethod]
    public static string DelData(string table, string id)
    {
        // DelData is a static page method called from client script. It returns the deleted id on
        // success, or "err" when CanDelData refuses or the delete fails.
        if (!CanDelData(table))
        {
            return "err";
        }
        string tbId = id;
        string[] arr;
        // An id with exactly one underscore, such as "15_Lin", deletes row 15 from the "_Lin"
        // table. Any other id, including one with more underscores, is deleted as given from the
        // base table.
        arr = tbId.Split(new char[] { '_' });
        string strTable = string.Empty;
        if (arr.Length == 2)
        {
            id = arr[0].ToString();
            strTable = table + "_Lin";
        }
        else
        {
            strTable = table;
        }

        GetEditPermissionDA t1 = new GetEditPermissionDA();
        bool f = t1.delData(strTable, id);
        //删除成功
        if (f)
        {
            return id;
        }
        else
        {
            return "err";
        }


    }


    /// <summary>
    /// 返回按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void goBackBtn_Click(object sender, EventArgs e)
    {
        // Returns to the search page, carrying the page index and year.
        Response.Redirect("Data_Search.aspx?pageIndex=" + Request.Params["pageIndex"] + "&year=" + Request.Params["year"]);
    }

    /// <summary>
    /// 下一页按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // Moves forward one page in litCurrPage, which getDataList reads. txtCurrPage only mirrors
        // it for the jump box, and no upper bound is checked here because the next button is
        // hidden on the last page.
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;

        // The current sort chosen on the client is kept across paging by rebuilding the order
        // clause from the hidden fields.
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
        {
            sqlOrderWhere = orderString + " " + shunxu;
        }
        getDataList(sqlOrderWhere, "", infoType);
    }

    /// <summary>
    /// 上一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        // Moves back one page; the previous button is hidden on the first page, so litCurrPage
        // does not normally go below 1.
        litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
        {
            sqlOrderWhere = orderString + " " + shunxu;
        }
        getDataList(sqlOrderWhere, "", infoType);
    }

    /// <summary>
    /// 第一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        // Jumps to page 1 and keeps the current sort.
        litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
        {
            sqlOrderWhere = orderString + " " + shunxu;
        }
        getDataList(sqlOrderWhere, "", infoType);
    }

    /// <summary>
    /// 最后一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        // endPage holds the last page number from the previous render.
        litCurrPage.Text = endPage.Text;
        txtCurrPage.Value = litCurrPage.Text;
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
        {
            sqlOrderWhere = orderString + " " + shunxu;
        }
        getDataList(sqlOrderWhere, "", infoType);
    }

    /// <summary>
    /// 跳转功能
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        // A non-numeric entry leaves the grid as it is. A number out of range is used as given, so
        // a page past the end shows no data rows.
        if (!int.TryParse(txtCurrPage.Value.Trim(), out page)) return;
        litCurrPage.Text = page.ToString();
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
        {
            sqlOrderWhere = orderString + " " + shunxu;
        }
        getDataList(sqlOrderWhere, "", infoType);
    }

    /// <summary>
    /// 数据查询
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSeach_Click(object sender, EventArgs e)
    {
        // A new search starts on page 1 and drops any ordering, so results use the table's default
        // order.
        litCurrPage.Text = "1";
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        getDataList("", "", infoType);
    }

    /// <summary>
    /// 全部删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void delAllBtn_Click(object sender, EventArgs e)
    {
        // Deletes every row of the last query result held in dataDelte. The query covers all pages
        // of the current filter, and the "_Lin" table is used when the hidden view flag is "0".
        // The grid is re-rendered after either outcome.
        Users u = getUser();
        string deltable = Request.Params["table"];
        //检查当前是否是错误信息的删除
        string imptype = hidinfoType.Value;
        if (imptype == "0")
        {
            deltable = deltable + "_Lin";
        }
        try
        {
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Info(u.UserName + "全部删除" + deltable);

            // When dataDelte holds no rows, success is reported without calling the data layer.
            if (dataDelte.Rows.Count > 0)
            {
                bool sqlTxt = false;
                // The three administrator user names use deletaDatasourceall; every other user
                // goes through deletaDatasource. Both are given the table and the rows.
                if (u.UserName == "admin" || u.UserName == "sadmin" || u.UserName == "radmin")
                {
                    sqlTxt = new GetEditPermissionDA().deletaDatasourceall(deltable, dataDelte);
                }
                else
                {
                    sqlTxt = new GetEditPermissionDA().deletaDatasource(deltable, dataDelte);
                }

                if (sqlTxt)
                {
                    string orderString = Hid_name.Value;
                    string shunxu = Hid_Paixu.Value;
                    if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
                    {
                        sqlOrderWhere = orderString + " " + shunxu;
                    }
                    getDataList(sqlOrderWhere, "", infoType);
                    MessageBox.Show(this, "全部删除成功");
                }
                else
                {
                    string orderString = Hid_name.Value;
                    string shunxu = Hid_Paixu.Value;
                    if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
                    {
                        sqlOrderWhere = orderString + " " + shunxu;
                    }
                    getDataList(sqlOrderWhere, "", infoType);
                    MessageBox.Show(this, "操作失败");
                }
            }
            else
            {
                MessageBox.Show(this, "全部删除成功");
            }
        }
        catch (Exception)
        {
            // Any exception, including one from the logging or the re-render, ends in this generic
            // message.
            MessageBox.Show(this, "请检查数据是否正常");
        }
    }

    protected void lbOrder_Click(object sender, EventArgs e)
    {
        // Applies a new client-chosen sort. getDataList takes its page from litCurrPage, which
        // this handler leaves unchanged, so the sorted grid shows the page that was on screen.
        txtCurrPage.Value = "1";
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
        {
            sqlOrderWhere = orderString + " " + shunxu;
        }
        getDataList(sqlOrderWhere, "", infoType);
    }

    /// <summary>
    /// 批量导入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BatchImportBtn_Click(object sender, EventArgs e)//批量导入
    {
        // Tables reported as "0" by getIsMultirowTable import with form type "0", in which only
        // the first generated statement is run. Other tables import every statement. Both paths
        // use mode "1", which clears existing rows through truncatetalbeFirst before the
        // statements are collected.
        string tablename = Request.Params["table"];
        string yanghuformupdate = new GetEditPermissionDA().getIsMultirowTable(tablename);
        if (yanghuformupdate.Equals("0"))
        {
            int datacount = new GetEditPermissionDA().getCountIsEditTable(tablename);
            if (datacount > 0)
            {
                ExcelImportTable("1", "0");
            }
            else
            {
                ExcelImportTable("1", "0");
            }
        }
        else
        {
            ExcelImportTable("1", "1");
        }
    }

    /// <summary>
    /// 导入全部
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAll_Click(object sender, EventArgs e)//添加全部
    {
        
        // Imports in mode "2", which does not call truncatetalbeFirst. For a "0"-type table that
        // already has rows, the import is refused with an alert.
        string tablename = Request.Params["table"];
        string yanghuformupdate = new GetEditPermissionDA().getIsMultirowTable(tablename);
        if (yanghuformupdate.Equals("0"))
        {
            int datacount = new GetEditPermissionDA().getCountIsEditTable(tablename);
            if (datacount > 0)
            {
                base.alert("该表已经存在数据,请进行修改!");
            }
            else
            {
                ExcelImportTable("2", "0");
            }
        }
        else
        {
            ExcelImportTable("2", "1");
        }
    }

    /// <summary>
    /// 导出
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAll0_Click(object sender, EventArgs e)
    {
        // Exports the table to an Excel file and sends it for download. It builds the file code
        // from the form's "编号", fetches one data table per sheet in the user's scope, maps
        // department ids to names, writes the workbook with ExcelHelper, and downloads it. Any
        // exception becomes an alert with the line breaks removed.
        try
        {
            string tablename = Request.Params["table"];//表名

            //根据 表名取出对应的sheetname 
            string sheetName = new GetEditPermissionDA().getSheetNamebyTableName(tablename);
            ImportAndExport Importss = new ImportAndExport();//存储表结构的表
            DataTable dt = Importss.getListByBiaodan(tablename.ToString());
            List<ExcelTable> tables = new List<ExcelTable>();
            string ss = string.Empty;
            string fileName = string.Empty;
            string biLoaction = string.Empty;
            //根据表名获取编号和表单
            if (dt.Rows.Count > 0)
            {
                //让文件名与 表单编号名称一致 文件类型减号
                ss = "A" + dt.Rows[0]["编号"].ToString().Replace(".", "-");
                //文件名称与编号名称不一致时转换
                switch (ss)
                {
                    // These four codes get a fixed file name; every other code uses the form's
                    // "tablename". biLoaction, the code and the name joined by a space, is passed
                    // to the export as its location name.
                    case "A6-1-2-2":
                        fileName = "校内专任教师教学工作量";
                        break;
                    case "A6-2-2-2":
                        fileName = "校内兼课人员教学工作量";
                        break;
                    case "A6-3-2-2":
                        fileName = "校外兼职教师教学工作量";
                        break;
                    case "A6-4-2-2":
                        fileName = "校外兼课教师教学工作量";
                        break;
                    default:
                        fileName = dt.Rows[0]["tablename"].ToString();
                        break;
                }
                biLoaction = ss + " " + fileName;
            }
            // path is the parent folder of this page; the download folder under the site root is
            // created if missing, then passed to WinZipHelper.DeleteDirectory before the new file
            // is written.
            string path = Server.MapPath("../").ToString();
            string tempPath = "/ExcelTemplate/Down/";

            if (!System.IO.Directory.Exists(Server.MapPath(tempPath)))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath(tempPath));
            }
            WinZipHelper.DeleteDirectory(Server.MapPath(tempPath));
            //同时导出很多个表的数据
            string cu_user = getUser().LoginName;
            string str = Importss.getCurrentSchool();
            if (str == "")
            {
                Response.Write("<script>alert('请维护学校代码')</script>");
                return;
            }
            // The current-school string holds the school id as its first comma-separated part and
            // the year as its second. The export takes its year from here, not from the request.
            string schoolid = str.Split(',')[0];
            string year = str.Split(',')[1];
            DA_TwoDepartemtBL tob = new DA_TwoDepartemtBL();
            //dtA为  一个excel下多个表单
            //输出导出sheet页数据
            DataTable dtA = Importss.getTableInfoByTableName(fileName);
            // getTableInfoByTableName gives one row per sheet of the workbook. Each row's start
            // row and start cell tell the export where that sheet's data is placed.
            for (int i = dtA.Rows.Count, dtN = 0; dtN < i; dtN++)
            {
                DA_BaseManagerDA daBaseM= new DA_BaseManagerDA();
                // A form whose 排序 setting is "1" has its export ordered by "排序"; pitchfork stays
                // empty otherwise.
                DataSet dsdayatable = daBaseM.Get_DaForminfobytablename(fileName);
                string stille = string.Empty;
                string pitchfork = string.Empty;
                if (dsdayatable != null && dsdayatable.Tables[0].Rows.Count > 0)
                {
                    stille = dsdayatable.Tables[0].Rows[0]["排序"].ToString();
                    if (stille=="1")
                    {
                        pitchfork = "排序";
                    }

                }

                int rowss2startindex = int.Parse(dtA.Rows[dtN]["RowStartIndex2"].ToString());
                int cell2startindex = int.Parse(dtA.Rows[dtN]["CellStartIndex2"].ToString());
                DataTable da = new DataTable();
                string EditSheelName = dtA.Rows[dtN]["表单名称"].ToString();
                
                // In the error view each sheet's "_Lin" table is exported instead.
                if (infoType == "0")
                {
                    EditSheelName = EditSheelName + "_Lin";
                }
                string yonghuleixing = getUser().UserType.ToString();
                // The three administrator logins export by the school and year filter; two tables
                // export with no filter at all.
                if (cu_user == "sadmin" || cu_user == "radmin" || cu_user == "admin")//当前是系统管理员导出大表
                {
                    switch (tablename)
                    {
                        case "应届毕业生就业情况":
                            da = Importss.getExportData("", EditSheelName, "", "admin", pitchfork);
                            break;
                        case "View_校内专任教师教学工作量":
                        case "View_校内兼课人员教学工作量":
                        case "View_校外兼职教师教学工作量":
                        case "View_校外兼课教师教学工作量":
                            // For the four workload views, index 5 is removed five times, so the
                            // columns originally at positions 5 to 9 are dropped.
                            da = Importss.getExportData("", EditSheelName, "", "admin", pitchfork);
                            da.Columns.RemoveAt(5);
                            da.Columns.RemoveAt(5);
                            da.Columns.RemoveAt(5);
                            da.Columns.RemoveAt(5);
                            da.Columns.RemoveAt(5);
                            break;
                        default:
                            da = Importss.getExportData("", EditSheelName, " 学校代码='" + schoolid + "' and 学年='" + year + "'", "admin", pitchfork);
                            break;
                    }
                }
                else if (getUser().UserType == UserTypeEnum.admin2)
                {
                    // An admin2 user with an ErJiYuanxi exports only rows entered by users of that
                    // department, found by a sub-select on [user].
                    Users ues = getUser();
                    string ErJiDepstr=ues.ErJiYuanxi;
                    string wherefc = string.Empty;
                    if (!string.IsNullOrEmpty(ErJiDepstr))
                    {
                        wherefc = " and  录入人 in( select UserID from [user] where ErJiYuanxi='" + ues.ErJiYuanxi.Replace("'", "''") + "')";
                    }
                    da = Importss.getExportData("", EditSheelName, " 学校代码='" + schoolid + "' and 学年='" + year + "'" + wherefc, "admin", pitchfork);
                }
                else
                {
                    // Any other user exports only rows whose "录入人" is their own user id.
                    da = Importss.getExportData("", EditSheelName, " 学校代码='" + schoolid + "' and 学年='" + year + "' and [录入人]='" + getUser().UserID + "' ", "user", pitchfork);
                }
                
                    //把部门编号转换为部门名称
                    switch (fileName)
                    {
                        // For these forms, stored department ids are replaced by names one row at
                        // a time. A lookup with no result leaves the id in place. The first three
                        // groups use DA_TwoDepartemtDA and its "二级院系" column; the rest use
                        // getBumenDatsetByID and "部门名称".
                        case "开设专业":
                            for (int i1 = 0; i1 < da.Rows.Count; i1++)
                            {
                                string depid = da.Rows[i1]["所属系部"].ToString();
                                DA_TwoDepartemtDA ddda = new DA_TwoDepartemtDA();
                                DataSet dddd = ddda.getDatsetByID(depid);
                                if (dddd.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["所属系部"] = dddd.Tables[0].Rows[0]["二级院系"].ToString();
                                }
                            }
                            break;
                        case "课程设置":
                            for (int i1 = 0; i1 < da.Rows.Count; i1++)
                            {
                                string depid = da.Rows[i1]["专业所属系部"].ToString();
                                DA_TwoDepartemtDA ddda = new DA_TwoDepartemtDA();
                                DataSet dddd = ddda.getDatsetByID(depid);
                                if (dddd.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["专业所属系部"] = dddd.Tables[0].Rows[0]["二级院系"].ToString();
                                }
                            }
                            break;
                        case "校内实践基地":
                        case "校外实践基地":
                        case "应届毕业生信息表":
                            for (int i1 = 0; i1 < da.Rows.Count; i1++)
                            {
                                string depid = da.Rows[i1]["二级院系名称"].ToString();
                                DA_TwoDepartemtDA ddda = new DA_TwoDepartemtDA();
                                DataSet dddd = ddda.getDatsetByID(depid);
                                if (dddd.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["二级院系名称"] = dddd.Tables[0].Rows[0]["二级院系"].ToString();
                                }
                            }
                            break;
                        case "校内兼课人员基本情况":
                            for (int i1 = 0; i1 < da.Rows.Count; i1++)
                            {
                                string depid = da.Rows[i1]["任职部门"].ToString();
                                DataSet dddd = tob.getBumenDatsetByID(depid);
                                if (dddd.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["任职部门"] = dddd.Tables[0].Rows[0]["部门名称"].ToString();
                                }
                            }
                            break;
                        case "专职教学管理人员基本情况":
                        case "专职学生管理人员基本情况":
                        case "专职招生就业指导人员基本情况":
                            for (int i1 = 0; i1 < da.Rows.Count; i1++)
                            {
                                string depid = da.Rows[i1]["所属部门"].ToString();
                                DataSet dddd = tob.getBumenDatsetByID(depid);
                                if (dddd.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["所属部门"] = dddd.Tables[0].Rows[0]["部门名称"].ToString();
                                }
                            }
                            break;
                        case "志愿者":
                        case "红十字会":
                            for (int i1 = 0; i1 < da.Rows.Count; i1++)
                            {
                                string depid = da.Rows[i1]["学校分管部门"].ToString();
                                DataSet dddd = tob.getBumenDatsetByID(depid);
                                if (dddd.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["学校分管部门"] = dddd.Tables[0].Rows[0]["部门名称"].ToString();
                                }
                            }
                            break;
                        // Two department columns are mapped independently, so either may keep its
                        // id when only one lookup finds a row.
                        case "学生社团":
                            for (int i1 = 0; i1 < da.Rows.Count; i1++)
                            {
                                string xlsh = da.Rows[i1]["登记情况-批准单位（部门）"].ToString();
                                DataSet dddd = tob.getBumenDatsetByID(xlsh);
                                if (dddd.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["登记情况-批准单位（部门）"] = dddd.Tables[0].Rows[0]["部门名称"].ToString();
                                }
                                string xlshzd = da.Rows[i1]["学校指导部门"].ToString();
                                DataSet hpnline = tob.getBumenDatsetByID(xlshzd);
                                if (hpnline.Tables[0].Rows.Count > 0)
                                {
                                    da.Rows[i1]["学校指导部门"] = hpnline.Tables[0].Rows[0]["部门名称"].ToString();
                                }
                            }
                            break;
                        default:
                            break;
                    }
                



                // Sheets with rows are added as they are. An empty result gets a single column
                // named "0" before it is added, so every sheet still has an entry in the list.
                if (da.Rows.Count > 0 && da != null)
                {
                    tables.Add(new ExcelTable(rowss2startindex, cell2startindex, da));
                }
                else
                {
                    da.Columns.Add("0");
                    tables.Add(new ExcelTable(rowss2startindex, cell2startindex, da));
                }
            }
            // Two names containing "2017" are replaced with "2018" for the output file, and
            // biLoaction is changed the same way below.
            switch (fileName)
            {
                case "补充2017年9月后开设专业":
                    fileName = "补充2018年9月后开设专业";
                    break;
                case "补充2017年9月后入学新生信息":
                    fileName = "补充2018年9月后入学新生信息";
                    break;
            }
            
            // The workbook is written when at least one sheet was collected and the table's sheet
            // name is not "A7-6-1招生汇总表". The download is attempted in both cases.
            if (tables.Count > 0 && sheetName != "A7-6-1招生汇总表")
            {
                ExcelHelper.ExportExcelData(path, biLoaction.Replace("补充2017", "补充2018"), tables, fileName);
            }
            

            //下载
            string isole = tempPath + ss + " " + fileName + ".xls";
            // The file is looked up as code plus space plus name plus ".xls" in the download
            // folder, and sent to the browser under the name code plus ".xls".
            DownLoad down = new DownLoad(this);
            string fn1 = ss + ".xls";
            down.DownLoadFile2(fn1, isole);
        }
        catch (Exception ex)
        {
            base.alert(ex.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\\\"));
        }
    }


    /// <summary>
    /// 导入操作
    /// </summary>
    private void ExcelImportTable(String repete, string biaodanleixing)
    {
        // repete "1" calls truncatetalbeFirst with a scope condition for each sheet, while "2"
        // only collects the statements. biaodanleixing "0" limits the run to the first statement.
        // The upload is saved, each configured sheet is read and turned into SQL statements by
        // ExcelHelper.ImportAndExports, the statements are run together by ImportSql, and on
        // success the grid is re-rendered.
        CurrentSchool cs = new DA_BaseManagerBL().Get_CurrentInfo();
        ImportAndExport daExt = new ImportAndExport();
        List<ExcelTable> tables = new List<ExcelTable>();
        // A frozen school (readOnly "r") blocks every import, including for administrators.
        if (cs.readOnly == "r")
        {
            base.alert("数据被管理员冻结，暂时不能导入数据!");
            return;
        }
        string path = Server.MapPath("../") + "ExcelTemplate/Upload/";
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }
        string path1 = path + FileImport.FileName.ToLower();
        // Only a non-empty upload whose lower-cased extension is .xls, .xlsx or .xlsm is accepted.
        // The saved file name is the upload name in lower case.
        if (String.IsNullOrEmpty(FileImport.FileName) || (System.IO.Path.GetExtension(path1) != ".xls" && System.IO.Path.GetExtension(path1) != ".xlsx" && System.IO.Path.GetExtension(path1) != ".xlsm"))
        {
            base.alert("请上传正确Excel表!");
            return;
        }
        string tablename = Request.Params["table"];//得到表名称

        string fileName = string.Empty;
        // The form row for the table supplies the workbook name used as the sheet name when
        // reading; a table without a form row is rejected before anything is saved.
        DataTable dt = daExt.getListByBiaodan(tablename.ToString());

        if (dt.Rows.Count > 0)
        {
            fileName = dt.Rows[0]["tablename"].ToString();
        }
        else {
            base.alert("请上传正确Excel表!");
            return;
        }

        string tablenames = fileName;
        //上传Excel文件

        FileImport.SaveAs(path1);
        string tmpTableName = string.Empty;
        //判断表中是否有数据
        DataTable dataTableDotwo = daExt.getTableInfoByTableName(tablenames);
        String loginname = getUser().LoginName;
        string depid = string.Empty;
        // depid is empty for "sadmin" and "radmin" and the user id for everyone else. It becomes
        // the "录入人" on the imported rows and the owner compared in the check below.
        if (loginname == "sadmin" || loginname == "radmin")
        {
            depid = "";
        }
        else
        {
            depid = getUser().UserID.ToString();
        }
        if (dataTableDotwo.Rows.Count > 0)
        {
            DataTable data = new DataTable();
            CurrentSchool cs1 = new DA_BaseManagerBL().Get_CurrentInfo();
            List<string> sqllist = new List<string>();
            List<string> sqllistnew = new List<string>();
            //模板中的每个表单: 读出它的区域, 写成插入它的表的语句
            for (int i = 0; i < dataTableDotwo.Rows.Count; i++)
            {
                try
                {
                    // For a "0"-type sheet that already has rows, the import stops unless the
                    // first existing row's "录入人" equals depid. The uploaded file is then deleted.
                    string tableXZ = dataTableDotwo.Rows[i]["表单类型"].ToString().Trim();
                    tmpTableName = dataTableDotwo.Rows[i]["表单名称"].ToString().Trim();
                    if (tableXZ == "0")
                    {
                        DataSet dsTable = new TemplateDA().getTableHaveList(tmpTableName);
                        if (dsTable != null && dsTable.Tables[0].Rows.Count > 0)
                        {
                            if (dsTable.Tables[0].Rows[0]["录入人"].ToString() != depid)//录入人与当前表第一条数据的录入人相同才能导入
                            {
                                base.alert("该表已经存在数据!");
                                System.IO.File.Delete(path1);
                                return;
                            }
                        }
                    }
                    // Two workbook names containing "2017" are read under their "2018" names; the
                    // renaming affects only the sheet name passed to ReadExceldata.
                    switch (fileName)
                    {
                        case "补充2017年9月后开设专业":
                            fileName = "补充2018年9月后开设专业";
                            break;
                        case "补充2017年9月后入学新生信息":
                            fileName = "补充2018年9月后入学新生信息";
                            break;
                    }
                    // ReadExceldata must run before the truncate call below because it sets
                    // truncateTable to this sheet's form name.
                    data = ReadExceldata(path1, fileName, dataTableDotwo, data, i);
                }
                catch (System.Exception ex)
                {
                    base.alert(ex.Message.ToString());
                    System.IO.File.Delete(path1);
                    return;
                }

                // Sheets that read no rows produce no statements and are not truncated.
                if (data != null && data.Rows.Count > 0)
                {
                    try
                    {
                        // Statements carry the current school id and year, together with depid as
                        // the entering user.
                        List<string> sqls = ExcelHelper.ImportAndExports(tmpTableName, data, cs1.currentSchoolID, cs1.currentYear, depid, "user");
                        //判断是追加还是重复
                        if (repete == "1")
                        {
                            // In mode "1", users other than "admin" pass a condition to
                            // truncatetalbeFirst. The condition selects rows entered by users of
                            // their ErJiYuanxi, or else rows entered by depid. "admin" passes
                            // null.
                            LANBEREX.DORTELOR.DA.DA_Authority authority = new LANBEREX.DORTELOR.DA.DA_Authority();
                            Users loginIndex = getUser();
                            string depnamess = loginIndex.DepName;
                            string ErJiDepstr = loginIndex.ErJiYuanxi;
                            string wherels = string.Empty;
                            if (loginIndex.LoginName != "admin")
                            {
                                if (!string.IsNullOrEmpty(ErJiDepstr))
                                {
                                    wherels = " select UserID from [user] where ErJiYuanxi='" + loginIndex.ErJiYuanxi.Replace("'", "''") + "'";
                                    daExt.truncatetalbeFirst(sqls, truncateTable, "录入人 in(" + wherels + " )");
                                }
                                else
                                {
                                    daExt.truncatetalbeFirst(sqls, truncateTable, "录入人=N'" + depid.Replace("'", "''") + "'");
                                }
                            }
                            else
                                daExt.truncatetalbeFirst(sqls, truncateTable, null);
                        }
                        sqllist.AddRange(sqls);
                    }
                    catch (System.Exception ex)
                    {
                        base.alert(ex.Message);
                        System.IO.File.Delete(path1);
                        return;
                    }
                }
            }


            //根据表单类型进行判断
            if (biaodanleixing == "0")
            {
                // For form type "0" only the first collected statement is kept when there are
                // several, so a single-row table imports at most one statement; otherwise every
                // statement runs.
                if (sqllist.Count > 1)
                {
                    for (int z = 0; z < 1; z++)
                    {
                        sqllistnew.Add(sqllist[z]);
                    }
                }
                else {
                    sqllistnew = sqllist;
                }
            }
            else
            {
                sqllistnew = sqllist;
            }

            //删除 此文件
            WinZipHelper.DeleteDirectory(path);

            //获取导入后状态
            int isOk = new ImportAndExport().ImportSql(sqllistnew);
            if (isOk < 0)
            {
                base.alert("导入失败!请检查文件第" + (-isOk) + "行数据是否正确!");
                return;
            }
            else
            {
                string yn = string.Empty;
                // If any executed statement mentions "_Lin", some rows went to the error table,
                // and the user is told to check the error list instead of seeing a plain success.
                for (int i = 0; i < sqllistnew.Count; i++)
                {
                    if (sqllistnew[i].ToString().Contains("_Lin"))
                    {
                        yn = "yes";
                    }
                }

                if (!string.IsNullOrEmpty(yn))
                {
                    MessageBox.Show(this, "数据有误,请检查错误信息列表");
                }
                else
                {
                    MessageBox.Show(this, "导入成功");
                }
                // The grid is refreshed only after a successful run; every failure path returns
                // with the previous grid state.
                getDataList("", "", infoType);
            }
        }
        else
        {
            base.alert("请上传正确Excel表!");
            System.IO.File.Delete(path1);
            return;
        }
    }


    /// <summary>
    /// 读取Excel表中数据
    /// </summary>
    /// <param name="file">文件位置</param>
    /// <param name="sheetName">sheet页名称</param>
    /// <param name="dt">配置表</param>
    /// <param name="data">数据源</param>
    /// <param name="j">当前页数</param>
    /// <returns></returns>
    private DataTable ReadExceldata(string file, string sheetName, DataTable dt, DataTable data, int j)
    {
        // Reads one sheet's area from the uploaded file, using row j of the sheet configuration.
        // RowStartIndex2 is the first data row, CellStartIndex2 the first column and CellCount2
        // the number of columns. A missing or non-numeric value makes int.Parse throw, which
        // ExcelImportTable turns into an alert.
        int RowStartIndex2 = int.Parse(dt.Rows[j]["RowStartIndex2"].ToString());
        int CellStartIndex2 = int.Parse(dt.Rows[j]["CellStartIndex2"].ToString());
        int CellCount2 = int.Parse(dt.Rows[j]["CellCount2"].ToString());
        String SheelName = dt.Rows[j]["SheelName"].ToString().Trim();
        // Side effect: ExcelImportTable reads this field right after the call as the table to
        // clear.
        truncateTable = dt.Rows[j]["表单名称"].ToString().Trim();
        String fileType = dt.Rows[j]["表单类型"].ToString().Trim();  //表单类型
        ExcelHelp.ReadOrWriteExcel readExcelHelper = new ExcelHelp.ReadOrWriteExcel(file);
        // The range end uses column index start + count - 1, so for a start of 2 and a count of 3
        // the last column is index 4.
        string begin = readExcelHelper.getZiMu(CellStartIndex2);
        string end = readExcelHelper.getZiMu(CellCount2 + CellStartIndex2 - 1);
        // For form type "0" the end reference also gets the start row, so only that single row is
        // read. Other types leave the end without a row, and their range runs from the start row.
        if (fileType == "0")
        {
            end = end + RowStartIndex2;
        }
        // The sheet name passed in, not the configured "SheelName", selects the worksheet. The
        // data parameter is replaced by the result.
        data = readExcelHelper.BeginRead(begin + RowStartIndex2, end, sheetName);
        return data;

    }

    /// <summary>
    /// 列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnlistAll_Click(object sender, EventArgs e)
    {
        // Shows all rows on one page: the non-empty allOr makes the page size equal the row count,
        // and the current sort is kept.
        txtCurrPage.Value = "1";
        litCurrPage.Text = "1";
        string orderString = Hid_name.Value;
        string shunxu = Hid_Paixu.Value;
        if (!string.IsNullOrEmpty(orderString) && !string.IsNullOrEmpty(shunxu))
        {
            sqlOrderWhere = orderString + " " + shunxu;
        }
        getDataList(sqlOrderWhere, "all", infoType);
    }

    /// <summary>
    /// 列表
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtPageSize_TextChanged(object sender, EventArgs e)
    {
        // The new page size is read from the text box inside getDataList; the current page is kept
        // and the sort is dropped.
        getDataList("", "", infoType);
    }

    /// <summary>
    /// 错误信息 按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void error_info_Click(object sender, EventArgs e)
    {
        // Switches to the error table with a page size of 15, and then sets a title that differs
        // from the one getDataList writes.
        infoType = "0";
        hidinfoType.Value = "0";
        txtPageSize.Text = "15";
        getDataList("", "", infoType);
        xianshiErrro.InnerHtml = "导入产生的错误信息列表";
    }


    /// <summary>
    /// 正常信息 按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void normal_info_Click(object sender, EventArgs e)
    {
        // Switches back to the normal table and resets the page size to the configured value.
        infoType = "1";
        hidinfoType.Value = "1";
        txtPageSize.Text = Utils.getConfigValue("pageSize");
        getDataList("", "", infoType);
        xianshiErrro.InnerHtml = "正常信息列表";
    }
    /// <summary>
    /// 审核
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btShenhe_Click(object sender, EventArgs e)
    {
        // Audits rows of the table. txtID holds the ids selected on the client and goes only to
        // getShenHeLeixing. The status update itself is given dataDelte, the rows of the last full
        // query.
        string tableName = Request.Params["table"];
        string shuzuid = txtID.Value;//得到选中的所有数据
        //审核全部数据
        string meassage = string.Empty;
        TemplateDA Tep = new TemplateDA();

        //-------------审核部分-----begin-begin---
        Tep.getShenHeLeixing(shuzuid, tableName);
        // The audit type comes from the user: a DepName gives "一级审核", an ErJiYuanxi other than
        // "admin" gives "二级审核", and anything else, including no department at all, gives "管理员审核".
        // Unlike shenheanniu, the audit level is not checked.
        Users u = getUser();
        string shlx = string.Empty;
        string depname = u.DepName;
        string ErJiDep = u.ErJiYuanxi;
        if (!string.IsNullOrEmpty(depname))
        {
            shlx = "一级审核";
        }
        else if (!string.IsNullOrEmpty(ErJiDep))
        {
            if (ErJiDep != "admin")
            {
                shlx = "二级审核";
            }
            else
            {
                shlx = "管理员审核";
            }
        }
        else
        {
            shlx = "管理员审核";
        }
        bool success = Tep.UpdateTableShenheByTableName(tableName, u.UserName, shlx, dataDelte);
        //-------------审核部分-----end------------
        if (success)       
            meassage = "审核成功!";
        else
             meassage = "审核失败!";

        MessageBox.Show(this, meassage);

        // After auditing, the page returns to the normal view whatever was shown before.
        infoType = "1";
        hidinfoType.Value = "1";
        getDataList("", "", infoType);
        xianshiErrro.InnerHtml = "正常信息列表";
    }

    /// <summary>
    /// 审核按钮
    /// </summary>
    /// <param name="DataID">数据主键编号</param>
    /// <param name="TableName">表名</param>
    /// <param name="message">提示</param>
    /// <returns></returns>
    private string shenheanniu(string DataID, string TableName, string message, TemplateDA tep)
    {
        // Audits one row for the batch Ajax call. Only first- or second-level auditors with a
        // DepName, or with an ErJiYuanxi other than "admin", cause an UpdateTableShenhe call,
        // marked "一级审核" or "二级审核" respectively. Other users make no change.
        Users u = getUser();
        string shlx = string.Empty;
        String depname = u.DepName;
        String ErJiDep = u.ErJiYuanxi;
        if (u.AuditLevel == UserLevelEnum.FirstLevel || u.AuditLevel == UserLevelEnum.SecondLevel)
        {
            if (!string.IsNullOrEmpty(depname))
            {
                shlx = "一级审核";
                tep.UpdateTableShenhe(TableName, u.UserName, shlx, DataID);
            }
            else if (!string.IsNullOrEmpty(ErJiDep))
            {
                if (ErJiDep != "admin")
                {
                    shlx = "二级审核";
                    tep.UpdateTableShenhe(TableName, u.UserName, shlx, DataID);
                }
            }
        }
        // The message argument is returned unchanged; the caller ignores it.
        return message;
    }

    /// <summary>
    /// 内部调用刷新列表页
    /// </summary>
    /// <returns></returns>
    private string getajax(string table, string year, int pageSize, int curPage, int count)
    {
        // Renders only the tbody rows (tr elements, no table, thead or paging) for one 1-based
        // page, for the Ajax list and re-sort calls. The row markup follows getDataList. count is
        // the number to label rows after, and each row takes count + 1 and then increments it.
        txtTable.Value = table;
        // The suffix is added before the table-specific switch, so in the error view the plain
        // names below do not match.
        if (infoType == "0")//界面是错误的描述
        {
            table = table + "_Lin";
        }
        //表字段进行处理
        GetEditPermissionDA getEditPermissionDA = new GetEditPermissionDA();
        DA_TwoDepartemtBL daBL = new DA_TwoDepartemtBL();

        switch (table)
        {
            case "经费支出基本信息":
            case "校外实习实训基地明细":
            case "阅览室多媒体教室语音室":
            case "校内实践基地明细":
            case "学生获奖情况":
                hiddisplaycolum.Value = "no";
                break;
            case "复转军人及退役士兵情况":
            case "在校学生的地区与户口所在地及民族等情况":
                hiddisplaycolum.Value = "no";
                getEditPermissionDA.excu113Set();
                break;
        }
        getEditPermissionDA.getSNbyTableName(table);

        TemplateDA T = new TemplateDA();
        ImportAndExport import = new ImportAndExport();

        // An empty current-school string gives an empty school id here instead of an alert.
        string str = import.getCurrentSchool();
        string schoolid = str.Split(',')[0];
        string where = "1=1";
        Users use = getUser();
        deuserid = use.UserID.ToString();
        string whereor = string.Empty;

        // Operators with an ErJiYuanxi see only their department's rows, using the same clause as
        // getDataList.
        if (use.UserType == LANBEREX.DORTELOR.Entity.UserTypeEnum.Operator)
        {
            if (use.AuditLevel == UserLevelEnum.secondLevel)
            {
                btShenhe.Visible = false;
            }
            //检查授权
            LANBEREX.DORTELOR.DA.DA_Authority Authority = new LANBEREX.DORTELOR.DA.DA_Authority();
            string depStr = use.DepName;//取出登陆者所属部门
            string erjiYuanxi = use.ErJiYuanxi;
            if (!String.IsNullOrEmpty(depStr))
            {
                Authority.getRoleByDepName(depStr);
            }
            if (!String.IsNullOrEmpty(erjiYuanxi))
            {
                whereor = " and ErJiYuanxi='" + use.ErJiYuanxi.Replace("'", "''") + "'";
            }
        }

        // For tables whose 排序 setting is "1", the rows are ordered by "排序"; no client sort is
        // applied here.
        DataSet ds = new DA_BaseManagerDA().Get_DaForminfobytablename(table);
        string paixu = string.Empty;
        string ordersql = string.Empty;
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            paixu = ds.Tables[0].Rows[0]["排序"].ToString();
            if (paixu == "1")
            {
                ordersql = "排序";
            }
        }

        bool sundry = false;

        where = where + whereor;
        // The whole result is stored as dataDelte before the three hidden columns are removed.
        // year comes from getCurrentYear, and a non-numeric value makes int.Parse throw.
        DataTable data = getEditPermissionDA.getDataBySchoolAndTableName(schoolid, table, int.Parse(year), where, ordersql);
        
        dataDelte = data;
        data.Columns.Remove("学校代码");
        data.Columns.Remove("二级院系");
        data.Columns.Remove("学年");

        DataTable tempData = data.Clone();
        #region 获取当前汇总行
        string countSql = " [学校代码]='" + schoolid + "' and [学年]='" + year + "'";
        countSql += whereor.Replace("ErJiYuanxi", "二级院系");
        getEditPermissionDA.getTableCount(table, countSql);
        #endregion
        // Pages are counted from 1 here, unlike getDataList. With a page size of 15 and curPage 2,
        // rows 15 to 29 are returned.
        int currPage = 1;
        for (int i = 0; i < data.Rows.Count; i++)
        {
            if (i != 0 && i % pageSize == 0)
            {
                currPage++;
            }
            if (currPage == curPage)//获取对应页返回的序号 和 当前页对应的序号 相同返回当前行
            {
                DataRow drow1 = tempData.NewRow();
                for (int i1 = 0; i1 < tempData.Columns.Count; i1++)
                {
                    drow1[i1] = data.Rows[i][i1];
                }
                tempData.Rows.Add(drow1);
            }
        }

        //判断表类型
        getEditPermissionDA.getIsMultirowTable(table);
        // 当前表的 数字项 列名称
        DataTable tableFieldName = null;
        tableFieldName = new GetEditPermissionDA().getTableNumField(table);

        #region 构建表格
        StringBuilder sbtest = new StringBuilder();
        string widdthszie = new GetEditPermissionDA().getTableWidthbyTableName("OrderWidth", table);
        int isSeriaNumberNull = tempData.Columns.IndexOf("序号");


        int Columslength = tempData.Columns.Count;

        for (int i = 0; i < tempData.Rows.Count; i++)
        {
            string id = string.Empty;
            string shenheleixing = string.Empty;
            try
            {
                id = tempData.Rows[i]["序号"].ToString();
                shenheleixing = tempData.Rows[i]["审核类型"].ToString();
            }
            catch (Exception)
            {

            }

            if (infoType == "0")
            {
                id = id + "_Lin";
            }
            //定义间隔颜色
            if (i % 2 == 0)
            {
                if (infoType == "0" && i == 0 && sundry != false)
                {
                    sbtest.Append("<tr SHLX='" + shenheleixing + "' name='" + tempData.Rows[i]["录入人"].ToString() + "'" + "  " + "style='display:none;text-align:center;' id='" + id + "' >");
                }
                else
                {
                    sbtest.Append("<tr SHLX='" + shenheleixing + "' name='" + tempData.Rows[i]["录入人"].ToString() + "'" + "  " + "style='text-align:center;' id='" + id + "' >");
                }
            }
            else
            {
                sbtest.Append("<tr  SHLX='" + shenheleixing + "' style='text-align:center;' id='" + id + "' name='" + tempData.Rows[i]["录入人"].ToString() + "'>");
            }
            if (sundry && i != 0)
            {
                if (paixu == "1")
                {
                    string pa = tempData.Rows[i]["排序"].ToString();
                    if (string.IsNullOrEmpty(pa))
                    {
                        // An empty "排序" is prefilled with the running label count + 1, so with
                        // count 5 the first row shows 6.
                        pa = (count + 1).ToString();
                    }
                    sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> <input type=\"text\" id=\"p_" + id + "\" style=\"width:20px\" name=\"ordernum\" value=\"" + pa.ToString() + "\"></td>");
                }
                else
                {
                    sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> " + (count + 1) + "</td>");
                }
            }
            else
            {
                if (paixu == "1")
                {
                    string pa = tempData.Rows[i]["排序"].ToString();
                    if (string.IsNullOrEmpty(pa))
                    {
                        pa = (count + 1).ToString();
                    }
                    sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> <input type=\"text\" id=\"p_" + id + "\" style=\"width:20px\" name=\"ordernum\" value=\"" + pa.ToString() + "\"></td>");
                }
                else
                {
                    sbtest.Append("<td align='center'><input type=\"checkbox\" name=\"selectbox\" value=\"" + id + "\"> " + (count + 1) + "</td>");
                }
            }
            // Advanced once per rendered row, so consecutive rows get consecutive labels.
            count++;
            for (int j = 0; j < Columslength; j++)
            {
                if (isSeriaNumberNull != j)
                {
                    if (("-1").Equals(tempData.Rows[i][j].ToString()))
                    {
                        sbtest.Append("<td align='center'></td>");
                    }
                    else
                    {
                        string cusues = string.Empty;
                        string strk = tempData.Rows[i][j].ToString();
                        if (strk.Contains("不能为空"))
                        {
                            cusues = "style=\"background:red;\"";
                        }
                        // Same shortening rule as getDataList: the limit comes from the column
                        // name and is doubled for 10 or fewer columns, and longer text is cut to
                        // the limit followed by "...".
                        int sumseriaNumber = Utils.GetStringLength(tempData.Columns[j].ColumnName);
                        if (Utils.GetStringLength(strk) > sumseriaNumber)
                        {
                            if (Columslength <= 10)
                            {
                                sumseriaNumber = sumseriaNumber * 2;
                            }
                            if (sumseriaNumber > (strk.Length))
                            {
                                sumseriaNumber = strk.Length;
                            }
                            else
                            {
                                strk = strk.Substring(0, sumseriaNumber) + "...";
                            }
                        }
                        int selectint = i;
                        if (!sundry)
                        {
                            selectint = i + 1;
                        }
                        if (tempData.Columns[j].ColumnName != "角色" && tempData.Columns[j].ColumnName != "编号")
                        {
                            sbtest.Append("<td align='center' title='" + HttpUtility.HtmlEncode(tempData.Rows[i][j].ToString().Replace("'", "‘")) + "' " + cusues + "><div><span onclick=\"return hs.htmlExpand(this, { headingText:'序号为【" + selectint + "】的 " + tempData.Columns[j].ColumnName + " 值为：'})\" style=\"cursor:pointer\">" + HttpUtility.HtmlEncode(strk) + "</span><div  class='highslide-maincontent'>" + HttpUtility.HtmlEncode(tempData.Rows[i][j].ToString()) + "</div> </div></td>");
                        }
                    }
                }
            }
            sbtest.Append("</tr>");
        }
        #endregion

        // Only row markup is returned; the caller writes it as the Ajax response.
        return sbtest.ToString();
    }
}
