/*
 * Lists teams in a paged repeater and lets a row's team name be edited in place. On the first
 * request Page_Load calls getTeamByTeacher. Each paging button first rewrites litCurrPage, a
 * one-based page number, and copies it into txtCurrPage, then calls getTeamByTeacher again. That
 * method reloads the whole team set and cuts the requested page out of it with PagedDataSource.
 * Teachers see only their own teams, while admins pass -1 and also keep the add-team link, so
 * litCurrPage carries the paging state between postbacks and must hold a number before any reload.
 */
using System;
using LANBEREX.Common;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;

using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


public partial class aspx_teacher_ManageForTeam : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Loading only on the first request lets the repeater and paging labels carry over
        // postbacks through view state; the button handlers reload on their own.
        if (!Page.IsPostBack)
        {
            getTeamByTeacher();
            // Only admins keep the link that redirects to the add-team page; for every other user
            // type it is hidden once, on first load.
            if (base.getUser().UserType != UserTypeEnum.Admin)
            {
                link.Visible = false;
            }
        }
    }
    /// <summary>
    /// Binds one page of teams for the current user. A user type other than Teacher or Admin, or an
    /// empty result, leaves the repeater, buttons and endPage as they were. Any exception is shown
    /// as an alert rather than thrown.
    /// </summary>
    private void getTeamByTeacher()
    {
        try
        {
            Users u = base.getUser();
            if (u.UserType == UserTypeEnum.Teacher)
            {
                TeamBL bl = new TeamBL();
                DataSet ds = bl.GetByTeacher(u.UserID);
                if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                {
                    int pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
                    // litCurrPage is one-based while PagedDataSource is zero-based, so page 1
                    // becomes index 0.
                    int curridx = Convert.ToInt32(litCurrPage.Text) - 1;

                    PagedDataSource adjustedDS = new PagedDataSource();
                    adjustedDS.DataSource = ds.Tables[0].DefaultView;
                    adjustedDS.AllowPaging = true;

                    adjustedDS.PageSize = pageSize;
                    adjustedDS.CurrentPageIndex = curridx;

                    btnPerPage.Enabled = true;
                    btnNextPage.Enabled = true;
                    btnFirstPage.Enabled = true;
                    btnLastPage.Enabled = true;
                    // endPage holds the page count, which btnLastPage_Click copies into
                    // litCurrPage. For example, 23 rows with pageSize 10 give PageCount 3.
                    endPage.Text = adjustedDS.PageCount.ToString();
                    // All four buttons start enabled and are switched off at the ends. With a
                    // single page both checks hold and all four are disabled.
                    if (curridx == 0)//第一页
                    {
                        btnFirstPage.Enabled = false;
                        btnPerPage.Enabled = false;
                    }
                    if (curridx == adjustedDS.PageCount - 1)//最后一页
                    {
                        btnNextPage.Enabled = false;
                        btnLastPage.Enabled = false;
                    }
                    repTeam.DataSource = adjustedDS;
                    repTeam.DataBind();
                }
            }

            else if (u.UserType == UserTypeEnum.Admin)
            {
                TeamBL bl = new TeamBL();
                // -1 is passed in place of a teacher id for admins; apart from this the branch
                // matches the teacher branch step for step.
                DataSet ds = bl.GetByTeacher(-1);
                if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0)
                {
                    int pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
                    int curridx = Convert.ToInt32(litCurrPage.Text) - 1;

                    PagedDataSource adjustedDS = new PagedDataSource();
                    adjustedDS.DataSource = ds.Tables[0].DefaultView;
                    adjustedDS.AllowPaging = true;

                    adjustedDS.PageSize = pageSize;
                    adjustedDS.CurrentPageIndex = curridx;

                    btnPerPage.Enabled = true;
                    btnNextPage.Enabled = true;
                    btnFirstPage.Enabled = true;
                    btnLastPage.Enabled = true;
                    endPage.Text = adjustedDS.PageCount.ToString();
                    if (curridx == 0)//第一页
                    {
                        btnFirstPage.Enabled = false;
                        btnPerPage.Enabled = false;
                    }
                    if (curridx == adjustedDS.PageCount - 1)//最后一页
                    {
                        btnNextPage.Enabled = false;
                        btnLastPage.Enabled = false;
                    }
                    repTeam.DataSource = adjustedDS;
                    repTeam.DataBind();
                }
            }
        }
        catch (Exception ex)
        {
            alert(ex.Message);
        }
    }
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // No upper bound is checked here; this relies on getTeamByTeacher disabling the button on
        // the last page.
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        getTeamByTeacher();
    }
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        getTeamByTeacher();
    }
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        getTeamByTeacher();
    }
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = endPage.Text;
        txtCurrPage.Value = litCurrPage.Text;
        getTeamByTeacher();
    }
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        // A non-numeric entry is ignored and the page stays as it was. txtCurrPage is already the
        // source here, so unlike the other handlers it is not rewritten.
        if (!int.TryParse(txtCurrPage.Value.Trim(), out page)) return;
        litCurrPage.Text = page.ToString();
        getTeamByTeacher();
    }
    protected void link_Click(object sender, EventArgs e)
    {
        Response.Redirect("../admin/AddTeam.aspx");

    }
    /// <summary>
    /// Saves an edited team name from a repeater row: the id comes from the row's litTeamID literal
    /// and the name from its txtTeamName input. An empty name skips the save. On success the
    /// current page is rebound to show the change; otherwise the business layer's message is
    /// alerted.
    /// </summary>
    protected void repTeam_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        // ToLower makes the command name match in any letter case, so Edit and edit both count.
        if (e.CommandName.ToLower() == "edit")
        {
            Team team = new Team();
            team.TeamID = int.Parse(((Literal)e.Item.FindControl("litTeamID")).Text);
            team.TeamName = ((HtmlInputText)e.Item.FindControl("txtTeamName")).Value;
            if (!string.IsNullOrEmpty(team.TeamID.ToString()) && !string.IsNullOrEmpty(team.TeamName))
            {
                TeamBL bll = new TeamBL();
                Result result = new Result();
                result = bll.Edit(team);
                if (result.Success)
                {
                    getTeamByTeacher();
                }
                else
                {
                    alert(result.Message);
                }
            }
        }
    }
}
