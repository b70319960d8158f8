/*
 * Lists forms a page at a time, filtered by the name box. The one-based current page lives in the
 * litCurrPage literal. Each paging, search and jump handler sets that literal and then calls
 * Get_ManagerList, which fetches the data again, binds the requested page and hides the buttons
 * that can't move any further. The first load can start on the page given by the pageIndex request
 * parameter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;


public partial class teacher_FormsManage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            if (Request.Params["pageIndex"] != null && Request.Params["pageIndex"].ToString() != "")
            {
                // The value is HTML-encoded for display. Get_ManagerList later converts it to a
                // number, so a non-numeric value makes Convert.ToInt32 throw.
                litCurrPage.Text = HttpUtility.HtmlEncode(Request["pageIndex"].ToString());
            }
            Get_ManagerList();
        }
    }

    /// <summary>
    /// 获取表单管理信息数据
    /// </summary>
    public void Get_ManagerList()
    {

        DA_BaseManagerBL baseDataBll = new DA_BaseManagerBL();


        DataSet ds = baseDataBll.Get_AllForm(this.txtFromName.Text.Trim(), null);

        // With no data set or no tables, nothing is bound and the buttons stay as they were.
        if (ds == null || ds.Tables.Count==0)
        {
            return;
        }
        int pageSize = 0;

        pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));

        // An added class column gives rows 0, 2, 4 and so on the value "hover" and leaves odd rows
        // empty.
        ds.Tables[0].Columns.Add("class", Type.GetType("System.String"));
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            if (i % 2 == 0)
            {
                ds.Tables[0].Rows[i]["class"] = "hover";
            }
        }

        if (Session["Resolution"] != null && Session["Resolution"].ToString() != "" && int.Parse(Session["Resolution"].ToString()) < 700 && pageSize > 10)
        {
            pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
        }
        int iCurrPage = 0;

        // The literal holds a one-based page, but PagedDataSource counts from zero, so page 3
        // becomes index 2. An empty literal means the first page.
        if (litCurrPage.Text != "")
        {
            iCurrPage = Convert.ToInt32(litCurrPage.Text) - 1;
        }
        // The session keeps the page number one-based.
        Session["pageIndex"] = iCurrPage + 1;
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = pageSize;
        pds.CurrentPageIndex = iCurrPage;

        btnPerPage.Visible = true;
        btnNextPage.Visible = true;
        btnFirstPage.Visible = true;
        btnLastPage.Visible = true;


        // endPage shows the page count, which btnLastPage_Click copies into the current page.
        endPage.Text = pds.PageCount.ToString();
        // With a single page, iCurrPage is both 0 and PageCount - 1, so all four navigation
        // buttons are hidden.
        if (iCurrPage == 0)//隐藏上一页
        {
            btnFirstPage.Visible = false;
            btnPerPage.Visible = false;
        }
        if (iCurrPage == pds.PageCount - 1)//隐藏下一页
        {
            btnNextPage.Visible = false;
            btnLastPage.Visible = false;
        }


        repForm.DataSource = pds;
        repForm.DataBind();
    }

    /// <summary>
    /// 分页-下一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // The next and previous handlers step from the current literal value by one. The buttons
        // that would leave the range were hidden on the last render.
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) + 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        Get_ManagerList();
    }

    /// <summary>
    /// 分页-上一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) - 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        Get_ManagerList();
    }

    /// <summary>
    /// 分页-首页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        this.txtCurrPage.Value = this.litCurrPage.Text;
        Get_ManagerList();
    }

    /// <summary>
    /// 分页—尾页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = this.endPage.Text;
        this.txtCurrPage.Value = this.litCurrPage.Text;
        Get_ManagerList();
    }

    /// <summary>
    /// 分页—跳转页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int goPage;
        // A non-numeric entry puts the current page back into the box, and the list is drawn again
        // unchanged.
        if (int.TryParse(this.txtCurrPage.Value.Trim(), out goPage))
        {
            this.litCurrPage.Text = goPage.ToString();
        }
        else
        {
            this.txtCurrPage.Value = this.litCurrPage.Text;
        }
        Get_ManagerList();
    }

    protected void seachBtn_Click(object sender, EventArgs e)
    {
        // A new search, or a change of year, starts again from page 1.
        this.litCurrPage.Text = "1";
        Get_ManagerList();
    }
    protected void txtYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        Get_ManagerList();
    }
}
