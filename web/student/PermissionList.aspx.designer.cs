public partial class student_PermissionList
{
    protected global::System.Web.UI.WebControls.DropDownList txtYear;
    protected global::System.Web.UI.WebControls.Label Miaoshu;
    protected global::System.Web.UI.WebControls.Button CopyDataBtn;
    protected global::System.Web.UI.WebControls.Repeater pemissionListTable;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCopyDataID;
}
