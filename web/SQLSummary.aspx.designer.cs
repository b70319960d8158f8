public partial class SQLSummary
{
    protected global::System.Web.UI.WebControls.Literal ltSQLTotal;
    protected global::System.Web.UI.WebControls.Repeater dataSqlDataBase;
    protected global::System.Web.UI.WebControls.HiddenField hidValue;
    protected global::System.Web.UI.WebControls.Literal lt_txt;
}
