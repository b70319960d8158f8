public partial class teacher_LookData
{
    protected global::System.Web.UI.WebControls.FileUpload BakFile;
}
