/*
 * Shows second-level departments that match a keyword in a paged repeater. Get_ManagerList
 * rebuilds the list on every call: it filters, fetches, stripes and pages the rows. litCurrPage
 * holds the 1-based current page as shared state, and endPage holds the page count from the last
 * bind. Each button handler changes litCurrPage, copies it into txtCurrPage, then calls
 * Get_ManagerList.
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
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using System.Data.SqlClient;
using log4net;

public partial class teacher_DA_TwoDepartment : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //页面第一次加载
            {
                // The repeater stays hidden until Get_ManagerList gets a data set with at least
                // one table, so a null or empty result leaves it hidden.
                repBaseCode.Visible = false;
                Get_ManagerList();
            }
        }
    }


    private void Get_ManagerList()
    {

        string searchStr = "";
        // The placeholder text counts as no keyword, and an empty search string is passed on.
        // Single quotes and "--" are stripped from a real keyword.
        if (txtSearch.Text.Trim() != "" && txtSearch.Text.Trim() != "请输入关键字")
        {
            searchStr = this.txtSearch.Text.Trim().Replace("'", "").Replace("--", "");
        }


        DA_BaseManagerBL bmanager = new DA_BaseManagerBL();

        DA_TwoDepartemtBL bm = new DA_TwoDepartemtBL();

        DataSet ds = bm.Get_TwoDepartemt(searchStr);

        if (ds != null && ds.Tables.Count != 0)
        {
            // Rows at indexes 0, 2, 4 get "hover" and odd rows stay empty. With five rows, the
            // 1st, 3rd and 5th displayed rows carry the class.
            ds.Tables[0].Columns.Add("class");
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i % 2 == 0)
                {
                    ds.Tables[0].Rows[i]["class"] = "hover";
                }
            }
            DataTable dt = new DataTable();

            // The page size comes from the "pageSize" config value, and int.Parse throws if it is
            // missing or not numeric.
            int pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));// 实际页面大小
            // The shown page number is 1-based and PagedDataSource is 0-based, so page "3" becomes
            // index 2.
            int curpage = Convert.ToInt32(this.litCurrPage.Text) - 1;

            PagedDataSource objPage = new PagedDataSource();
            objPage.DataSource = ds.Tables[0].DefaultView;
            objPage.AllowPaging = true;
            objPage.PageSize = pageSize;
            objPage.CurrentPageIndex = curpage;
            // 按钮状态设置
            this.btnPerPage.Visible = true;
            this.btnNextPage.Visible = true;
            this.btnFirstPage.Visible = true;
            this.btnLastPage.Visible = true;
            // btnLastPage and btnGoPage read this stored page count on later postbacks.
            this.endPage.Text = objPage.PageCount.ToString();
            // On the first page the first and previous buttons are hidden, and on the last page
            // next and last are hidden. Example: 25 rows with a page size of 10 give PageCount 3,
            // so index 2 hides next and last. A single page hides all four.
            if (curpage == 0)
            {
                this.btnFirstPage.Visible = false;
                this.btnPerPage.Visible = false;
            }

            if (curpage == (objPage.PageCount - 1))
            {
                this.btnNextPage.Visible = false;
                this.btnLastPage.Visible = false;
            }


            this.repBaseCode.Visible = true;
            this.repBaseCode.DataSource = objPage;
            this.repBaseCode.DataBind();
            litPageSize.Text = pageSize.ToString();
            // This shows the total row count before paging, not the count on the current page.
            this.litAllCount.Text = ds.Tables[0].Rows.Count.ToString();
        }
    }
    /// <summary>
    /// Next and previous step by one with no bound check; hiding the buttons at the ends keeps them
    /// from being clicked there.
    /// </summary>
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) + 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        this.Get_ManagerList();
    }
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) - 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        this.Get_ManagerList();
    }
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        this.txtCurrPage.Value = this.litCurrPage.Text;
        this.Get_ManagerList();
    }
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        // Jumps to the page count recorded at the last bind.
        this.litCurrPage.Text = this.endPage.Text;
        this.txtCurrPage.Value = this.litCurrPage.Text;
        this.Get_ManagerList();
    }
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        int lastPage;
        int.TryParse(this.endPage.Text, out lastPage);
        // The typed page must parse and lie within 1..lastPage, or the box is reset to the current
        // page and nothing reloads. If endPage does not parse, lastPage is 0 and every entry is
        // rejected.
        if (!int.TryParse(this.txtCurrPage.Value.Trim(), out page) || page < 1 || page > lastPage)
        {
            this.txtCurrPage.Value = this.litCurrPage.Text;
            return;
        }
        this.litCurrPage.Text = page.ToString();
        this.Get_ManagerList();
    }

    /// <summary>
    /// This and the other ItemDataBound handlers hide any item whose "hFild" hidden field holds
    /// "-1".
    /// </summary>
    protected void repDis_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        HiddenField hf = e.Item.FindControl("hFild") as HiddenField;
        if (hf.Value.Equals("-1"))
        {
            e.Item.Visible = false;
        }
    }
    protected void repAsp_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        HiddenField hf = e.Item.FindControl("hFild") as HiddenField;
        if (hf.Value.Equals("-1"))
        {
            e.Item.Visible = false;
        }
    }
    protected void repLes_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        HiddenField hf = e.Item.FindControl("hFild") as HiddenField;
        if (hf.Value.Equals("-1"))
        {
            e.Item.Visible = false;
        }
    }
    protected void BtnSearch_Click(object sender, EventArgs e)
    {
        // A search goes back to page 1, so a smaller result set is not asked for a page beyond its
        // end.
        this.litCurrPage.Text = "1";
        this.txtCurrPage.Value = this.litCurrPage.Text;
        this.Get_ManagerList();
    }

    protected void repBaseCode_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        HiddenField hf = e.Item.FindControl("hFild") as HiddenField;

        if (hf.Value.Equals("-1"))
        {
            e.Item.Visible = false;
        }
    }
}
