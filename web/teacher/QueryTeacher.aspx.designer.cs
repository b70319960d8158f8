public partial class teacher_QueryTeacher
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtSeachUserName;
    protected global::System.Web.UI.WebControls.Literal tableContainer;
}
