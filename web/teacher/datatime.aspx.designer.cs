public partial class teacher_datatime
{
    protected global::System.Web.UI.WebControls.Repeater rplist;
}
