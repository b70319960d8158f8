public partial class teacher_Shengji
{
    protected global::System.Web.UI.WebControls.FileUpload fuSql;
}
