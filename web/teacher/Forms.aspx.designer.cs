public partial class teacher_Forms
{
    protected global::System.Web.UI.WebControls.HiddenField txtPageIndex;
    protected global::System.Web.UI.WebControls.HiddenField txtFormID;
    protected global::System.Web.UI.WebControls.TextBox txtFormName;
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    protected global::System.Web.UI.WebControls.Repeater repForm;
}
