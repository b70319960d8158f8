public partial class teacher_Data_Search
{
    protected global::System.Web.UI.WebControls.DropDownList txtYear;
    protected global::System.Web.UI.WebControls.TextBox txtFromName;
    protected global::System.Web.UI.WebControls.HiddenField hid;
    protected global::System.Web.UI.WebControls.Repeater repForm;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.Literal litCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
}
