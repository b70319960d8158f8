public partial class teacher_OtherSchoolData
{
    protected global::System.Web.UI.WebControls.TextBox txtServerFilePath;
}
