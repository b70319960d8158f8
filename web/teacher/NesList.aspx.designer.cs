public partial class teacher_NesList
{
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
}
