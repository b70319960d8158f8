public partial class teacher_DA_BaseInfoManeger_Role
{
    protected global::System.Web.UI.WebControls.HyperLink hl_Template;
    protected global::System.Web.UI.WebControls.FileUpload fu_Files;
}
