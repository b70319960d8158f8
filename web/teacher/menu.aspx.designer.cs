public partial class aspx_teacher_menu
{
    protected global::System.Web.UI.WebControls.HiddenField isNewWindow;
}
