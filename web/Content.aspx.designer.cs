public partial class Content
{
    protected global::System.Web.UI.WebControls.Literal lt_title;
    protected global::System.Web.UI.WebControls.Literal lt_content;
    protected global::System.Web.UI.WebControls.Repeater rpNews;
    protected global::Wuqi.Webdiyer.AspNetPager AspNetPager1;
}
