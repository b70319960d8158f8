public partial class aspx_teacher_top
{
    protected global::System.Web.UI.WebControls.Label labUserName;
}
