public partial class GetPassWord
{
    protected global::System.Web.UI.WebControls.TextBox txtloginname;
    protected global::System.Web.UI.WebControls.TextBox txtAnswer;
    protected global::System.Web.UI.WebControls.Label ReMsg;
}
