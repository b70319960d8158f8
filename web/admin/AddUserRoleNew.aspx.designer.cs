public partial class admin_AddUserRoleNew
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidRoleId;
    protected global::System.Web.UI.WebControls.Label positionID;
    protected global::System.Web.UI.WebControls.Repeater rptList;
    protected global::System.Web.UI.WebControls.Repeater rptCheck;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cbxAll;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox checkAll;
}
