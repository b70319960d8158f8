public partial class student_Left
{
    protected global::System.Web.UI.WebControls.Literal Menu;
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
