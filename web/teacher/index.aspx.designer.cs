public partial class aspx_teacher_index
{
    protected global::System.Web.UI.WebControls.HiddenField hidadmin;
}
