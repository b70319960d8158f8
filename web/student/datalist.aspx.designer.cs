public partial class student_datalist
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl sadmin_r;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tou1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tou2;
    protected global::System.Web.UI.WebControls.Label tableNameLable;
    protected global::System.Web.UI.WebControls.Button addBtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton Button1;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton ViewBtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton EditBtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton batchdelete;
    protected global::System.Web.UI.WebControls.Button DelAllBtn;
    protected global::System.Web.UI.WebControls.FileUpload FileImport;
    protected global::System.Web.UI.WebControls.Button BatchImportBtn;
    protected global::System.Web.UI.WebControls.Button btnAll;
    protected global::System.Web.UI.WebControls.DropDownList selField;
    protected global::System.Web.UI.WebControls.TextBox txtSeachData;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl xianshiErrro;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tableContainer;
    protected global::System.Web.UI.WebControls.Literal litAllCount;
    protected global::System.Web.UI.WebControls.TextBox txtPageSize;
    protected global::System.Web.UI.WebControls.LinkButton btnFirstPage;
    protected global::System.Web.UI.WebControls.LinkButton btnPerPage;
    protected global::System.Web.UI.WebControls.Label litCurrPage;
    protected global::System.Web.UI.WebControls.Label endPage;
    protected global::System.Web.UI.WebControls.LinkButton btnNextPage;
    protected global::System.Web.UI.WebControls.LinkButton btnLastPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCurrPage;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtEditAble;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtTable;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidColumu;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hid_name;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hid_Paixu;
    protected global::System.Web.UI.WebControls.HiddenField hidinfoType;
    protected global::System.Web.UI.WebControls.HiddenField hiddisplaycolum;
    protected global::System.Web.UI.WebControls.HiddenField hiduserinfosql;
}
