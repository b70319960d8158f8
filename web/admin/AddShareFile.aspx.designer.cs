public partial class admin_AddShareFile
{
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
}
