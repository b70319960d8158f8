public partial class jiance1
{
    protected global::System.Web.UI.WebControls.Repeater rplist;
}
