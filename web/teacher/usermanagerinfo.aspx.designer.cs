public partial class teacher_usermanagerinfo
{
    protected global::System.Web.UI.WebControls.Repeater rplist;
}
