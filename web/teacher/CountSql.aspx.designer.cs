public partial class teacher_CountSql
{
    protected global::System.Web.UI.WebControls.Repeater repForm;
}
