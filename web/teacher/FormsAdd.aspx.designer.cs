public partial class teacher_FormsAdd
{
    protected global::System.Web.UI.WebControls.TextBox txtField;
    protected global::System.Web.UI.WebControls.TextBox txtTrueField;
    protected global::System.Web.UI.WebControls.DropDownList txtDateType;
    protected global::System.Web.UI.WebControls.TextBox txtDataLength;
    protected global::System.Web.UI.WebControls.TextBox txtDataFormat;
    protected global::System.Web.UI.WebControls.CheckBox txtIsShow;
    protected global::System.Web.UI.WebControls.TextBox txtSN;
    protected global::System.Web.UI.WebControls.TextBox txtNote;
}
