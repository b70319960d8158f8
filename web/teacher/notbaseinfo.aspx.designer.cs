public partial class teacher_notbaseinfo
{
    protected global::System.Web.UI.WebControls.Literal tableContainer;
}
