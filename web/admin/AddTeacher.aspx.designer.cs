public partial class admin_AddTeacher
{
    protected global::System.Web.UI.WebControls.TextBox txtLoginId;
    protected global::System.Web.UI.WebControls.TextBox txtRealname;
    protected global::System.Web.UI.WebControls.RadioButtonList txtUserType;
    protected global::System.Web.UI.WebControls.DropDownList ddl_jg;
    protected global::System.Web.UI.WebControls.DropDownList ddl_erjiyuanxi;
    protected global::System.Web.UI.WebControls.DropDownList ddlUserState;
    protected global::System.Web.UI.WebControls.HiddenField hidLoginName;
}
