public partial class teacher_DA_TwoDepartment_Batch
{
    protected global::System.Web.UI.WebControls.HyperLink hl_Template;
    protected global::System.Web.UI.WebControls.FileUpload fu_Files;
}
