public partial class teacher_tianbaochaxun
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtname;
}
