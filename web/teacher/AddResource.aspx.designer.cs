public partial class teacher_AddResource
{
    protected global::System.Web.UI.WebControls.DropDownList DrpPermission;
    protected global::System.Web.UI.WebControls.DropDownList DrpResourseType;
    protected global::System.Web.UI.WebControls.TextBox txtResourseTitle;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea resourceContent;
    protected global::System.Web.UI.WebControls.Button btnAdd;
}
