public partial class teacher_DA_TwoDepartment
{
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.Repeater repBaseCode;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
    protected global::System.Web.UI.WebControls.Literal litCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.Literal litPageSize;
    protected global::System.Web.UI.WebControls.Literal litAllCount;
}
