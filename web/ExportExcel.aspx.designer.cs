public partial class ExportExcel
{
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button btnBak;
    protected global::System.Web.UI.WebControls.Button btnExcel;
    protected global::System.Web.UI.WebControls.LinkButton blUrl;
    protected global::System.Web.UI.WebControls.LinkButton linkQL;
    protected global::System.Web.UI.WebControls.LinkButton lbBak;
    protected global::System.Web.UI.WebControls.LinkButton linkExcel;
    protected global::System.Web.UI.WebControls.HiddenField hidTime;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divWFlo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divFlo;
}
