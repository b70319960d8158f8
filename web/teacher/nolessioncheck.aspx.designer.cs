public partial class teacher_nolessioncheck
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl zwsj;
}
