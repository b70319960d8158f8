public partial class student_error_PermissionListMX
{
    protected global::System.Web.UI.WebControls.HiddenField hidtable;
    protected global::System.Web.UI.WebControls.HiddenField hidyear;
    protected global::System.Web.UI.WebControls.HiddenField hidinfoType;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtEditAble;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtTable;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidColumu;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hid_name;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hid_Paixu;
    protected global::System.Web.UI.WebControls.Literal litAllCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageSize;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.Label litCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
}
