public partial class teacher_coursesettingtable
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl zwsj;
}
