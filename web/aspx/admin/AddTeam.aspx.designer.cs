public partial class aspx_admin_AddTeam
{
    protected global::System.Web.UI.WebControls.TextBox txtTeamName;
}
