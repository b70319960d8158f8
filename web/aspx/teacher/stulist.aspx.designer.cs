public partial class aspx_teacher_stulist
{
    protected global::System.Web.UI.WebControls.Label teamName;
    protected global::System.Web.UI.WebControls.Label teamCont;
    protected global::System.Web.UI.WebControls.Repeater repStudenList;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtDel;
    protected global::System.Web.UI.WebControls.Literal litCurrPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.WebControls.LinkButton btnGoPage;
}
