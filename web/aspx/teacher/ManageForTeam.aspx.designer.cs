public partial class aspx_teacher_ManageForTeam
{
    protected global::System.Web.UI.WebControls.LinkButton link;
    protected global::System.Web.UI.WebControls.Repeater repTeam;
    protected global::System.Web.UI.WebControls.Literal litCurrPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
}
