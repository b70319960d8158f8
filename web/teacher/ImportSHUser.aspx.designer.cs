public partial class teacher_ImportSHUser
{
    protected global::System.Web.UI.WebControls.FileUpload fu_Files;
}
