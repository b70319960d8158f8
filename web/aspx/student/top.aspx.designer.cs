public partial class aspx_student_top
{
    protected global::System.Web.UI.WebControls.Label labUserName;
}
