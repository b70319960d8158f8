public partial class admin_TeacherList
{
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button5;
    protected global::System.Web.UI.WebControls.HiddenField hidStatus;
    protected global::System.Web.UI.WebControls.TextBox txtSearchWord;
    protected global::System.Web.UI.WebControls.Repeater repStudenList;
    protected global::System.Web.UI.WebControls.Literal litCurrPage;
    protected global::System.Web.UI.WebControls.Literal endPage;
    protected global::System.Web.UI.WebControls.Literal litPageSize;
    protected global::System.Web.UI.WebControls.Literal litAllCount;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
}
