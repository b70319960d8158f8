public partial class aspx_student_middle
{
    protected global::System.Web.UI.WebControls.Literal l_SystemTitle;
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl pager;
    protected global::System.Web.UI.WebControls.Label litCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
}
