/*
 * Shows the bulletin list newest first on a Repeater, five bulletins per page. The 1-based page
 * number is kept in the litCurrPage label between postbacks. Each navigation handler rewrites that
 * number, copies it into txtCurrPage and calls loaddata. loaddata re-reads all bulletins, slices
 * out the requested page with PagedDataSource and enables or disables the pager links.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;

public partial class aspx_student_middle : BasePage
{
    /// <summary>
    /// Typed accessors over Context.Profile and Context.ApplicationInstance; each get casts again
    /// on every call.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    /// <summary>
    /// 页载入触发事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Binding happens only on the first request; on postbacks the navigation handlers
            // reload the list.
            l_SystemTitle.Text = MyConfig.SystemTitle;
            loaddata();
        }
    }      
    /// <summary>
    /// 这个方法负责信息的分页
    /// 包括：获取数据，绑定数据等
    /// </summary>
    protected void loaddata()
    {
        BulletinDAL dal = new BulletinDAL();
        // Every call fetches all bulletins ordered by ID descending, and paging happens in memory.
        DataSet ds = dal.GetList("1=1 order by ID desc");
        int PageSize = 5;
        int PageIndex = Convert.ToInt32(litCurrPage.Text) - 1;
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = PageSize;
        pds.CurrentPageIndex = PageIndex;
        this.btnPerPage.Enabled = true;
        this.btnNextPage.Enabled = true;
        this.btnFirstPage.Enabled = true;
        this.btnLastPage.Enabled = true;
        // Example: 12 bulletins give 3 pages. On page 3 the index is 2, which equals PageCount -
        // 1, so next and last are disabled.
        this.endPage.Text = pds.PageCount.ToString();
        if (PageIndex == 0)//当位于首页时
        {
            btnFirstPage.Enabled = false;
            this.btnPerPage.Enabled = false;

        }
        if (PageIndex == pds.PageCount - 1)//当位于尾页时
        {
            this.btnNextPage.Enabled = false;
            this.btnLastPage.Enabled = false;
        }
        Repeater1.DataSource = pds;
        Repeater1.DataBind();
        if (ds.Tables[0].Rows.Count == 0)
         {
            pager.Visible = false;//if there is no data -> hide the pagers
        }
        else
        {
            pager.Visible = true;
        }
    }
    
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) + 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        loaddata();
    }
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) - 1).ToString();
        this.txtCurrPage.Value = this.litCurrPage.Text;
        loaddata();
    }

    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        this.txtCurrPage.Value = this.litCurrPage.Text;
        loaddata();
    }
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        // The last-page link reads the page count that the previous loaddata wrote into endPage.
        this.litCurrPage.Text = endPage.Text;
        this.txtCurrPage.Value = this.litCurrPage.Text;
        loaddata();
    }
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        // A non-numeric entry leaves the page unchanged; a numeric one is used exactly as typed.
        if (!int.TryParse(this.txtCurrPage.Value.Trim(), out page)) return;
        this.litCurrPage.Text = page.ToString();
        loaddata();
    }
}
