public partial class teacher_error_Data_LookFor
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl xianshiErrro;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton copyAddBtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton EditBtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton DelBtn;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tableImport;
    protected global::System.Web.UI.WebControls.LinkButton normal_info;
    protected global::System.Web.UI.WebControls.LinkButton error_info;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl btn;
    protected global::System.Web.UI.WebControls.Literal litAllCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageSize;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.Label litCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidUserType;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtEditAble;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtTable;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidColumu;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hid_name;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hid_Paixu;
    protected global::System.Web.UI.WebControls.HiddenField hidinfoType;
}
