public partial class banben
{
    protected global::System.Web.UI.WebControls.Repeater rplist;
}
