/*
 * Lists one kind of base record at a time, chosen by the query value type: 1, 2, 3, 5, 6 or 7.
 * Each type has its own title, DA_BaseManagerBL query, repeater and table. The type is stored in
 * ViewState on the first request, and every later handler reads it from there. Get_ManagerList is
 * the single path that fetches, stripes, pages and binds the records. The paging and search
 * buttons only change litCurrPage, with txtCurrPage mirroring it, and then call Get_ManagerList
 * again. btnDeleteAll empties the whole table for the current type.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Newtonsoft.Json;
using LANBEREX.Common;
using log4net;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;
using System.Data.SqlClient;
using Newtonsoft.Json.Converters;

public class teacher_DA_BaseInfoManeger : BasePage, System.Web.SessionState.IRequiresSessionState {
    protected global::System.Web.UI.WebControls.Literal ltrTitle;

    protected global::System.Web.UI.WebControls.Button btnDeleteAll;

    protected global::System.Web.UI.WebControls.TextBox txtSearch;

    protected global::System.Web.UI.WebControls.Button BtnSearch;

    protected global::System.Web.UI.WebControls.Button ImportBtn;

    protected global::System.Web.UI.WebControls.Repeater repDis;

    protected global::System.Web.UI.WebControls.Repeater repClassCode;

    protected global::System.Web.UI.WebControls.Repeater repDepCode;

    protected global::System.Web.UI.WebControls.Repeater repAsp;

    protected global::System.Web.UI.WebControls.Repeater repLes;

    protected global::System.Web.UI.WebControls.Repeater repBaseCode;

    protected global::System.Web.UI.WebControls.LinkButton btnGoPage;

    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;

    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;

    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;

    protected global::System.Web.UI.WebControls.Literal litCurrPage;

    protected global::System.Web.UI.WebControls.Label endPage;

    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;

    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;

    protected global::System.Web.UI.WebControls.Literal litPageSize;

    protected global::System.Web.UI.WebControls.Literal litAllCount;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            // Hides the repeaters for types 1, 2, 3 and 7, and Get_ManagerList later makes the one
            // for the current type visible. repClassCode and repDepCode keep whatever visibility
            // the markup gives them.
            repDis.Visible = false;
            repAsp.Visible = false;
            repLes.Visible = false;
            repBaseCode.Visible = false;
            // Without a type, nothing is loaded and ViewState["type"] stays unset. The postback
            // handlers that call ViewState["type"].ToString() depend on it being set here.
            if (Request.Params["type"] != null) {
                string type = Request.Params["type"].ToString();
                ViewState["type"] = type;
                // A type outside the listed values leaves the title unchanged. In Get_ManagerList
                // it also produces no data set, so nothing is bound.
                switch (type) {
                    case "1": {
                        ltrTitle.Text = "专业信息维护";
                        break;
                    }
                    case "2": {
                        ltrTitle.Text = "专业及专业方向";
                        break;
                    }
                    case "3": {
                        ltrTitle.Text = "课程代码维护";
                        break;
                    }
                    case "5": {
                        ltrTitle.Text = "学生信息维护";
                        break;
                    }
                    case "6": {
                        ltrTitle.Text = "二级部门院系名称";
                        break;
                    }
                    case "7": {
                        ltrTitle.Text = "基地信息维护";
                        break;
                    }
                }

                Get_ManagerList();
            }
        }
    }

    void Get_ManagerList() {
        string title = "";
        // The placeholder text "请输入关键字" counts as no filter. Any other text is trimmed and has
        // apostrophes and "--" removed before it is passed as the search value to every type's
        // query.
        if (txtSearch.Text.Trim() != "" && txtSearch.Text.Trim() != "请输入关键字") {
            title = txtSearch.Text.Trim().Replace("'", "").Replace("--", "");
        }

        DA_BaseManagerBL mag = new DA_BaseManagerBL();
        DataSet ds = null;
        switch (ViewState["type"].ToString()) {
            case "1": {
                ds = mag.Get_Disciplin(title);
                break;
            }
            case "2": {
                ds = mag.Get_Aspect(title, "");
                break;
            }
            case "3": {
                ds = mag.Get_Lession(title);
                break;
            }
            case "5": {
                ds = mag.Get_ClassCode(title);
                break;
            }
            case "6": {
                ds = mag.Get_DepCode(title);
                break;
            }
            case "7": {
                ds = mag.Get_BaseCode(title);
                break;
            }
        }

        // Nothing is rebound when no query matched the type or the data set has no tables, so the
        // paging labels keep their previous values.
        if (ds != null && ds.Tables.Count != 0) {
            DataTable dt = new DataTable();
            // The page size comes from the pageSize setting read through Utils.getConfigValue, and
            // int.Parse throws if that setting is missing or not a number. litCurrPage is
            // one-based, so cp is the zero-based index that PagedDataSource expects.
            int nums = int.Parse(Utils.getConfigValue("pageSize"));
            int cp = Convert.ToInt32(litCurrPage.Text) - 1;
            //添加一列，用于记录样式
            ds.Tables[0].Columns.Add("class");
            for (int id = 0; id < ds.Tables[0].Rows.Count; id++) {
                if (id % 2 == 0) {
                    ds.Tables[0].Rows[id]["class"] = "hover";
                }
            }

            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = ds.Tables[0].DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = nums;
            pds.CurrentPageIndex = cp;
            btnPerPage.Visible = true;
            btnNextPage.Visible = true;
            btnFirstPage.Visible = true;
            btnLastPage.Visible = true;
            // With 45 rows and a page size of 20, PageCount is 3. On page 1 (cp 0) the first and
            // previous links are hidden, and on page 3 (cp 2) the next and last links are hidden.
            // When there is a single page, all four are hidden.
            endPage.Text = pds.PageCount.ToString();
            if (cp == 0) {
                btnFirstPage.Visible = false;
                btnPerPage.Visible = false;
            }

            if (cp == pds.PageCount - 1) {
                btnNextPage.Visible = false;
                btnLastPage.Visible = false;
            }

            // Binds the paged view to the repeater for the current type and makes only that
            // repeater visible.
            switch (ViewState["type"].ToString()) {
                case "1": {
                    repDis.Visible = true;
                    repDis.DataSource = pds;
                    repDis.DataBind();
                    break;
                }
                case "2": {
                    repAsp.Visible = true;
                    repAsp.DataSource = pds;
                    repAsp.DataBind();
                    break;
                }
                case "3": {
                    repLes.Visible = true;
                    repLes.DataSource = pds;
                    repLes.DataBind();
                    break;
                }
                case "5": {
                    repClassCode.Visible = true;
                    repClassCode.DataSource = pds;
                    repClassCode.DataBind();
                    break;
                }
                case "6": {
                    repDepCode.Visible = true;
                    repDepCode.DataSource = pds;
                    repDepCode.DataBind();
                    break;
                }
                case "7": {
                    repBaseCode.Visible = true;
                    repBaseCode.DataSource = pds;
                    repBaseCode.DataBind();
                    break;
                }
            }

            litPageSize.Text = nums.ToString();
            // The total counts every row in the table, including rows that the ItemDataBound
            // handlers later hide.
            litAllCount.Text = ds.Tables[0].Rows.Count.ToString();
        }
    }

    protected void btnNextPage_Click(object sender, EventArgs e) {
        // The page number changes by one with no range check of its own. At the ends of the list,
        // Get_ManagerList hides the links that would go past the first or last page.
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }

    protected void btnPerPage_Click(object sender, EventArgs e) {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }

    protected void btnFirstPage_Click(object sender, EventArgs e) {
        litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }

    protected void btnLastPage_Click(object sender, EventArgs e) {
        // endPage holds the PageCount written by the last Get_ManagerList call.
        litCurrPage.Text = endPage.Text;
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }

    protected void btnGoPage_Click(object sender, EventArgs e) {
        int page;
        // Non-numeric input puts the current page back into the box and leaves the list as it is.
        // Any integer is accepted as the new page, with no check that it falls within the page
        // count.
        if (!int.TryParse(txtCurrPage.Value.Trim(), out page)) {
            txtCurrPage.Value = litCurrPage.Text;
            return;
        }
        litCurrPage.Text = page.ToString();
        Get_ManagerList();
    }

    protected void repDis_ItemDataBound(object sender, RepeaterItemEventArgs e) {
        // Each item carries a status value in its hidden field hFild. Rows whose value is "-1" are
        // still bound, striped and counted, but they are not rendered.
        HiddenField hdPersonID = e.Item.FindControl("hFild") as HiddenField;
        //"-1"为已经被删除或已经不能使用的数据
        if (hdPersonID.Value.Equals("-1")) {
            e.Item.Visible = false;
        }
    }

    protected void repAsp_ItemDataBound(object sender, RepeaterItemEventArgs e) {
        HiddenField hdPersonID = e.Item.FindControl("hFild") as HiddenField;
        //"-1"为已经被删除或已经不能使用的数据
        if (hdPersonID.Value.Equals("-1")) {
            e.Item.Visible = false;
        }
    }

    protected void repLes_ItemDataBound(object sender, RepeaterItemEventArgs e) {
        HiddenField hdPersonID = e.Item.FindControl("hFild") as HiddenField;
        //"-1"为已经被删除或已经不能使用的数据
        if (hdPersonID.Value.Equals("-1")) {
            e.Item.Visible = false;
        }
    }

    protected void BtnSearch_Click(object sender, EventArgs e) {
        // A new search starts again from page 1, because the old page index may not exist in the
        // filtered result.
        litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        Get_ManagerList();
    }

    protected void repBaseCode_ItemDataBound(object sender, RepeaterItemEventArgs e) {
        HiddenField hdPersonID = e.Item.FindControl("hFild") as HiddenField;
        //"-1"为已经被删除或已经不能使用的数据
        if (hdPersonID.Value.Equals("-1")) {
            e.Item.Visible = false;
        }
    }

    protected void ImportBtn_Click(object sender, EventArgs e) {
        // Takes the type from the request, not from ViewState, and passes it on to the batch
        // import page.
        Response.Redirect("DA_BaseInfoManeger_Batch.aspx?type=" + Request["type"].ToString());
    }

    protected void btnDeleteAll_Click(object sender, EventArgs e) {
        TemplateBL tmpBL = new TemplateBL();
        string table = string.Empty;
        // Each type maps to a TRUNCATE of its table. This removes every row in the table, not only
        // the rows on the current page or the rows that match the search.
        switch (ViewState["type"].ToString()) {
            case "1": {
                table = "truncate table DA_DisciplineInfo";
                break;
            }
            case "2": {
                table = "truncate table DA_DisciplineAspect";
                break;
            }
            case "3": {
                table = "truncate table DA_LessionInfo";
                break;
            }
            case "5": {
                table = "truncate table 班级代码";
                break;
            }
            case "6": {
                table = "truncate table 部门代码";
                break;
            }
            case "7": {
                table = "truncate table DA_BaseCode";
                break;
            }
        }

        // The statement runs through TemplateBL.isExeistsTables with an empty second argument. Its
        // return value is not read, so the success message is shown whenever the call does not
        // throw. For an unlisted type, the statement passed is an empty string.
        tmpBL.isExeistsTables(table, "");
        MessageBox.Show(this, "删除成功", AlertType.Sucess, "SaveCallBack");
    }
}
