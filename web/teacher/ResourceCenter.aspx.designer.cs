public partial class teacher_ResourceCenter
{
    protected global::System.Web.UI.WebControls.Repeater repResource;
}
