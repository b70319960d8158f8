/*
 * Lists user accounts in a paged repeater, and the status parameter chooses between rows with
 * AuditLevel '0' and rows with any other or null AuditLevel. Each page change, search, filter
 * button and row command rebuilds the list through getTeacherList. That method fetches every
 * matching row from UserBL.GetAllTeacher, adds display columns, and passes the current page to
 * repStudenList through a PagedDataSource. The 1-based current page is kept in litCurrPage,
 * mirrored into txtCurrPage and Session["page"]. The filter from Button6 or Button7 stays in
 * ViewState["userType"], so later paging reapplies it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.Common;
using System.Data.OleDb;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;




public partial class admin_TeacherList : BasePage
{
    /// <summary>
    /// This is a plain field, so it is empty on every postback; Page_Load sets it only on the first
    /// load, and getSqlWhereLevel rebuilds it from status afterwards.
    /// </summary>
    string sqlWhere = string.Empty;

    /// <summary>
    /// The page title is read by markup; it stays empty when status is neither 0 nor 1.
    /// </summary>
    protected string titlehtml = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            //入口参数为status，如果其为0表示展示采集人员名单，如果其为1表示展示审核人员名单
            string status = Request.Params["status"];
            // A status other than 0 or 1 leaves sqlWhere empty, so no level filter applies, though
            // hidStatus still records the value.
            if (!string.IsNullOrEmpty(status))
            {
                if (status == "0")
                {
                    // Button5 is hidden on the status-0 list and Button1 on the status-1 list.
                    Button5.Attributes.Add("style", "display:none;");
                    this.titlehtml = "采集人员信息维护";
                    this.sqlWhere = " and AuditLevel='0'";
                }
                else if (status == "1")
                {
                    this.titlehtml = "审核人员信息维护";
                    Button1.Attributes.Add("style", "display:none;");
                    this.sqlWhere = " and (AuditLevel!='0' or AuditLevel is NULL)";
                }
                hidStatus.Value = status;
            }
            //根据查询条件初始化列表数据
            getTeacherList(this.sqlWhere, "", "");
            // With a tab parameter and a stored page, the list is rebuilt one page before the
            // saved page and never below 1: a saved 3 gives page 2, and a saved 1 gives page 1.
            if (Request.QueryString["tab"] != null && Session["page"] != null)
            {
                litCurrPage.Text = "1";
                if (Convert.ToInt32(Session["page"].ToString()) - 1 > 0)
                {
                    litCurrPage.Text = (Convert.ToInt32(Session["page"].ToString()) - 1).ToString();
                }
                txtCurrPage.Value = litCurrPage.Text;
                // The first call above bound the page held in the markup's litCurrPage; this call
                // rebinds at the restored page.
                getTeacherList(this.sqlWhere, "", "");
            }
        }
    }

    /// <summary>
    /// 按查询条件获取当前用户列表
    /// </summary>
    /// <param name="sql">添加了一个满足SQL语法的字符串</param>
    private void getTeacherList(string sql,string SearchWord="",string userType="")
    {
        LANBEREX.DORTELOR.BL.UserBL bl = new UserBL();
        DataSet ds = null;

        ds = bl.GetAllTeacher(sql, SearchWord, userType);//根据sql条件从数据库中检索信息

        if (ds!=null&&ds.Tables.Count > 0)
        {
            // A row's display value is "1" for the two admin logins below and DBNull for every
            // other row.
            ds.Tables[0].Columns.Add("display");//添加列用于记录每一列的属性、此处用来记录每列的是否可展示的标志、后续excel导出时根据此列值作为判断依据

            // int.Parse throws if the pageSize setting is missing or not a number.
            int pageSize = int.Parse(Utils.getConfigValue("pageSize"));
            ds.Tables[0].Columns.Add("class");//添加列用于记录每一列的属性、此处用来记录其样式版本


            ds.Tables[0].Columns.Add("UserLeixing");

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string auditLevel = ds.Tables[0].Rows[i]["AuditLevel"].ToString();
                string usertype = ds.Tables[0].Rows[i]["UserType"].ToString();
                // A level of 0 with UserType 3 gives 采集人员 and any other type gives 审核人员; 1 gives
                // 一级审核 and 2 gives 二级审核. Other values, null included, leave the column empty.
                switch (auditLevel)
                {
                    case "0":
                        if (usertype == "3")
                        {
                            ds.Tables[0].Rows[i]["UserLeixing"] = "采集人员";
                        }
                        else
                        {
                            ds.Tables[0].Rows[i]["UserLeixing"] = "审核人员";
                        }

                        break;
                    case "1":
                        ds.Tables[0].Rows[i]["UserLeixing"] = "一级审核";
                        break;
                    case "2":
                        ds.Tables[0].Rows[i]["UserLeixing"] = "二级审核";
                        break;
                }



                // Striping uses the index in the whole result, not in the page: with 15 per page,
                // page 2 starts at index 15, so its first row is not marked.
                if (i % 2 == 0)//设置变色
                {
                    ds.Tables[0].Rows[i]["class"] = "hover";//增加样式命名列值为hover、以便数据表展示时标记为另一种颜色
                }


                string loginName = ds.Tables[0].Rows[i]["LoginName"].ToString();
                if (loginName == "radmin" || loginName == "sadmin")//超级管理员和一级管理员都不允许展示
                {
                    ds.Tables[0].Rows[i]["display"] = "1";//值为1表示不可展示
                }
            }
   
            // litCurrPage is 1-based and PagedDataSource is 0-based, so page 3 becomes index 2.
            int curpage = Convert.ToInt32(litCurrPage.Text) - 1;
            PagedDataSource objPds = new PagedDataSource();
            objPds.DataSource = ds.Tables[0].DefaultView;
            objPds.AllowPaging = true;
            objPds.PageSize = pageSize;


            objPds.CurrentPageIndex = curpage;

            btnPerPage.Visible = true;
            btnNextPage.Visible = true;
            btnFirstPage.Visible = true;
            btnLastPage.Visible = true;

            // PageCount is the row count divided by the page size, rounded up: 45 rows at 20 per
            // page give 3. The last-page button later reads this label.
            endPage.Text = objPds.PageCount.ToString();


            // The first page hides the first and previous buttons and the last page hides next and
            // last; a single page hides all four.
            if (curpage == 0)
            {
                btnFirstPage.Visible = false;
                btnPerPage.Visible = false;
            }
            if (curpage == objPds.PageCount - 1)
            {
                btnNextPage.Visible = false;
                btnLastPage.Visible = false;
            }

            repStudenList.DataSource = objPds;
            repStudenList.DataBind();

            litPageSize.Text = pageSize.ToString();
            // The total counts every fetched row, the admin rows marked as hidden included.
            litAllCount.Text = ds.Tables[0].Rows.Count.ToString();
        }
    }

    /// <summary>
    /// 下一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // Each pager handler rebuilds with the status filter, the current search word and the
        // stored user type, then records the new page in Session for the tab return in Page_Load.
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) + 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string userType = "";
        if (ViewState["userType"] != null)
        {
            userType = ViewState["userType"].ToString();
        }

        this.getTeacherList(getSqlWhereLevel(), getSearchWord(), userType);
        Session["page"] = this.litCurrPage.Text;
    }

    /// <summary>
    /// 上一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) - 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string userType = "";
        if (ViewState["userType"] != null)
        {
            userType = ViewState["userType"].ToString();
        }
        this.getTeacherList(getSqlWhereLevel(), getSearchWord(), userType);
        Session["page"] = this.litCurrPage.Text;
    }

    /// <summary>
    /// 第一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string userType = "";
        if (ViewState["userType"] != null)
        {
            userType = ViewState["userType"].ToString();
        }
       
        this.getTeacherList(getSqlWhereLevel(), getSearchWord(), userType);
        this.Session["page"] = this.litCurrPage.Text;
    }

    /// <summary>
    /// 最后页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        // Jumps to the page count from the previous binding.
        this.litCurrPage.Text = endPage.Text;
        this.txtCurrPage.Value = this.litCurrPage.Text;
        string userType = "";
        if (ViewState["userType"] != null)
        {
            userType = ViewState["userType"].ToString();
        }

        this.getTeacherList(getSqlWhereLevel(), getSearchWord(), userType);
        this.Session["page"] = this.litCurrPage.Text;
    }

    /// <summary>
    /// 跳转到某页（页数在文本框中填写）
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int goPage;
        // Non-numeric input restores the displayed page number; a numeric value is used as typed.
        if (!int.TryParse(this.txtCurrPage.Value.Trim(), out goPage))
        {
            this.txtCurrPage.Value = this.litCurrPage.Text;
            return;
        }
        this.litCurrPage.Text = this.txtCurrPage.Value.Trim();
        string userType = "";
        if (ViewState["userType"] != null)
        {
            userType = ViewState["userType"].ToString();
        }

        this.getTeacherList(getSqlWhereLevel(), getSearchWord(), userType);
        this.Session["page"] = this.litCurrPage.Text;
    }


    
    /// <summary>
    /// Rebuilds the filter from status because the value set on first load is not kept between
    /// requests.
    /// </summary>
    private string getSqlWhereLevel()
    {
        string status = Request.Params["status"];
        if (!string.IsNullOrEmpty(status))
        {
            if (status == "0")
            {
                sqlWhere = " and AuditLevel='0'";
            }
            else if (status == "1")
            {
                sqlWhere = " and (AuditLevel!='0' or AuditLevel is NULL)";
            }
        }
        return sqlWhere;
    }

    private string getSearchWord()
    {
        string word = this.txtSearchWord.Text.Trim();
        // The placeholder text 请输入关键字 counts as no keyword.
        return (word != "" && word != "请输入关键字") ? word : "";
    }

    /// <summary>
    /// 将repeater中选择按钮的文字变成冻结或激活
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void repStudenList_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header and footer items are skipped. The label arrives with the user's current state and
        // is replaced by the action to offer: 未激活 and 冻结 become 激活, and 激活 becomes 冻结.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            Label lb = (Label)e.Item.FindControl("oprate");//操作
            switch (lb.Text)
                {
                case "未激活":
                    lb.Text = "激活";
                    break;
                case "激活":
                    lb.Text = "冻结";
                    break;
                case "冻结":
                    lb.Text = "激活";
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 激活/冻结、删除一行的用户(CommandArgument 为其登录名)
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    protected void repStudenList_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        UserBL bl = new UserBL();
        string loginName = e.CommandArgument.ToString();
        Result result;
        // The del command deletes the user; any other command acts on the relabeled operation text
        // from ItemDataBound.
        if (e.CommandName == "del")
        {
            result = bl.DelUser(loginName);
        }
        else if (((Label)e.Item.FindControl("oprate")).Text == "激活")
        {
            result = bl.ActiveUser(loginName);
        }
        else
        {
            result = bl.BlockUser(loginName);
        }
        alert(result.Success ? "操作成功" : result.Message);
        // The rebuild passes only the level filter, with an empty search word and user type.
        this.getTeacherList(getSqlWhereLevel());
    }
    /// <summary>
    /// 按搜索关键字查询用户
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void SearchBtn_Click(object sender, EventArgs e)
    {
        // A search always returns to page 1; with a status other than 0 or 1, no rebuild happens.
        this.litCurrPage.Text = "1";
        string SearchWord = "";
        string userType = "";
        if (this.txtSearchWord.Text.Trim() != "" && this.txtSearchWord.Text.Trim() != "请输入关键字")
        { SearchWord = this.txtSearchWord.Text.Trim(); }

        if (ViewState["userType"] != null)
        {
            userType = ViewState["userType"].ToString();
        }

        string status = Request.Params["status"];
        if (status == "0")
        {
            this.getTeacherList(" and AuditLevel='0'", SearchWord, userType);
        }
        else if (status=="1")
        {
            this.getTeacherList(" and (AuditLevel!='0' or AuditLevel is NULL)", SearchWord, userType);
        }
    }
   

    /// <summary>
    /// 跳转到批量导入用户名单页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ImportBtn_Click(object sender, EventArgs e)
    {
        // The status parameter is passed on to the batch import page.
        Response.Redirect("../teacher/DA_BaseInfoManeger_Batch.aspx?type=4" + "&status=" + Request.Params["status"]);
    }
    /// <summary>
    /// 查询按钮根据上报单位划分事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button6_Click(object sender, EventArgs e)
    {
        // The filter value is stored in ViewState so paging reapplies it; the search word is not
        // passed on this call.
        ViewState["userType"] = "4";
        litCurrPage.Text = "1";
        this.getTeacherList(getSqlWhereLevel(), "", "4");
    }
    /// <summary>
    /// 查询按钮根据所在院系按钮划分事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button7_Click(object sender, EventArgs e)
    {
        // Same as Button6_Click but with user type 2.
        ViewState["userType"] = "2";
        litCurrPage.Text = "1";

        this.getTeacherList(getSqlWhereLevel(), "", "2");
    }
}
