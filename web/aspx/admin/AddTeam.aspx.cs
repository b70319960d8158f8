/*
 * Creates a class (Team) from the name typed into txtTeamName through TeamBL.Add and reports the
 * outcome with alerts; the back button returns to the team management page.
 */
using System;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;

public partial class aspx_admin_AddTeam : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            Team entity = new Team();

            //校验
            if (string.IsNullOrEmpty(this.txtTeamName.Text.Trim()))
            {
                base.alert("班级名称不能为空!");
                 return;
            }

            // The trimmed name is both checked and stored, so surrounding spaces never reach the
            // entity.
            entity.TeamName = this.txtTeamName.Text.Trim();

            TeamBL bl = new TeamBL();
            Result rs = bl.Add(entity);

            if (!rs.Success)
            {
                base.alert(rs.Message);
            }
            else
            {
                base.alert("班级添加成功，您可以继续添加班级");
                // The redirect runs as client script after the success alert, so the message shows
                // before the page changes.
                Page.ClientScript.RegisterStartupScript(Page.GetType(), "", "window.location='../teacher/ManageForTeam.aspx';", true);
            }
        }
        catch (Exception ex)
        {
            base.alert("班级添加失败，请稍后重试!");
        }
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        try
        {

            // Any exception raised while redirecting is swallowed by the empty catch.
            Response.Redirect("../teacher/ManageForTeam.aspx");
        }
        catch (Exception ex)
        { }
    }
}
