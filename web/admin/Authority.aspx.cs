/*
 * Lists authority records with an optional keyword filter, paging and alternating row styles.
 * getTeacherList rebuilds the list from DA_Authority on every call, using the 1-based page number
 * in the litCurrPage literal. That literal is set first by the paging handlers or by a pageIndex
 * query value. Edit buttons pass the current page to their target page, so coming back with
 * pageIndex restores it, and delete removes a record by ID and then rebinds the list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;

using LANBEREX.Common;
public partial class admin_Authority : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // A pageIndex from the query string, as sent back from the edit pages, sets the
            // starting page.
            if (Request.Params["pageIndex"] != null && Request.Params["pageIndex"] != "")
            {
                this.litCurrPage.Text = Request.Params["pageIndex"];
            }
            getTeacherList();
        }
    }
    /// <summary>
    /// Holds the current page number for the markup; it is set only after a successful bind.
    /// </summary>
    protected string pageindexhtml = string.Empty;
    /// <summary>
    /// 获取权限列表
    /// </summary>
    private void getTeacherList()
    {
        LANBEREX.DORTELOR.DA.DA_Authority da = new LANBEREX.DORTELOR.DA.DA_Authority();
        DataSet ds = null;
        string keyWord = "";
        // The placeholder text counts as no keyword.
        if (this.txtSearch.Text.Trim() != "" && this.txtSearch.Text.Trim() != "请输入关键字")
        {
            // Builds a filter that matches 职务 or 工作机构 against the keyword. Single quotes and
            // double dashes are removed from the text first.
            keyWord = "[职务] like '%" + this.txtSearch.Text.Trim().Replace("'", "").Replace("--", "") + "%' or [工作机构] like '%" + this.txtSearch.Text.Trim().Replace("'", "").Replace("--", "") + "%'";
        }
        ds = da.GetList(keyWord);

        if (ds != null && ds.Tables.Count != 0)
        {
            int pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
            // Adds a class column: rows at even indexes (the first, third, and so on) get "hover",
            // and the others stay empty.
            ds.Tables[0].Columns.Add("class");
            for (var i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (i % 2 == 0)
                {
                    ds.Tables[0].Rows[i]["class"] = "hover";
                }
            }
            int currPageIndex;
            // Page text that is not a number, including text copied from the box by btnGoPage,
            // falls back to page 1.
            if (!int.TryParse(litCurrPage.Text, out currPageIndex))
            {
                currPageIndex = 1;
                this.litCurrPage.Text = "1";
            }
            currPageIndex = currPageIndex - 1;

            PagedDataSource objPds1 = new PagedDataSource();
            objPds1.DataSource = ds.Tables[0].DefaultView;
            objPds1.AllowPaging = true;
            objPds1.PageSize = pageSize;
            objPds1.CurrentPageIndex = currPageIndex;

            this.btnPerPage.Visible = true;
            this.btnNextPage.Visible = true;
            this.btnFirstPage.Visible = true;
            this.btnLastPage.Visible = true;
            this.endPage.Text = objPds1.PageCount.ToString();

            if (currPageIndex == 0)
            {
                this.btnFirstPage.Visible = false;
                this.btnPerPage.Visible = false;
            }
            if (currPageIndex == objPds1.PageCount - 1)
            {
                this.btnNextPage.Visible = false;
                this.btnLastPage.Visible = false;
            }
            this.repStudenList.DataSource = objPds1;
            this.repStudenList.DataBind();

            this.litPageSize.Text = pageSize.ToString();
            this.litAllCount.Text = ds.Tables[0].Rows.Count.ToString();

            this.pageindexhtml = this.litCurrPage.Text;
        }
    }
    /// <summary>
    /// 删除
    /// </summary>
    protected void DeleteBtn_Click(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        if (btn.CommandArgument != null)
        {
            // CommandArgument carries the record's integer ID; a value that is not a number makes
            // int.Parse throw.
            Result rs = new LANBEREX.DORTELOR.DA.DA_Authority().Delete(int.Parse(btn.CommandArgument));

            if (rs.Success)
            {
                base.alert("删除成功!");
                //重新加载列表
                getTeacherList();
            }
            else
            {
                base.alert(rs.Message);
            }
        }
    }
    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void EditBtn_Click(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        // "renyuan" opens user assignment for the role, and "juese" opens the role editor; both
        // carry the current page. Any other command name does nothing.
        switch (btn.CommandName)
        {
            case "renyuan":
                Response.Redirect("AddUserRoleNew.aspx?RoleID=" + btn.CommandArgument + "&pageIndex=" + this.litCurrPage.Text);
                break;
            case "juese":
                Response.Redirect("AuthorityEdit.aspx?id=" + btn.CommandArgument + "&pageIndex=" + this.litCurrPage.Text);
                break;
        }
    }
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = this.litCurrPage.Text;
        getTeacherList();
    }

    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = (int.Parse(this.litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = this.litCurrPage.Text;
        getTeacherList();
    }

    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = "1";
        txtCurrPage.Value = this.litCurrPage.Text;
        getTeacherList();
    }

    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        this.litCurrPage.Text = this.endPage.Text;
        txtCurrPage.Value = this.litCurrPage.Text;
        getTeacherList();
    }

    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        // The typed value is copied as it is, and getTeacherList turns anything that is not a
        // number into page 1.
        this.litCurrPage.Text = txtCurrPage.Value.Trim();
        getTeacherList();
    }

    protected void BtnSearch_Click(object sender, EventArgs e)
    {
        // Search keeps the current page number and applies the keyword from the box again.
        getTeacherList();
    }

    protected void ImportBtn_Click(object sender, EventArgs e)
    {
        Response.Redirect("../teacher/DA_BaseInfoManeger_Role.aspx");
    }
}
