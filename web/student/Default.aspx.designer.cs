public partial class student_Default
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl sadmin_r;
    protected global::System.Web.UI.WebControls.Label tableNameLable;
    protected global::System.Web.UI.WebControls.Button addBtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton Button1;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton EditBtn;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton DelBtn;
    protected global::System.Web.UI.WebControls.Button DelAllBtn;
    protected global::System.Web.UI.WebControls.Button BatchImportBtn;
    protected global::System.Web.UI.WebControls.Button btnAll;
    protected global::System.Web.UI.WebControls.DropDownList selField;
    protected global::System.Web.UI.WebControls.TextBox txtSeachData;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tableContainer;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtYear;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtEditAble;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtTable;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidColumu;
}
