public partial class ImportExcel
{
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.FileUpload fuSql;
}
