public partial class aspx_teacher_middle
{
    protected global::System.Web.UI.WebControls.TextBox tbTitle;
    protected global::System.Web.UI.WebControls.TextBox content2;
}
