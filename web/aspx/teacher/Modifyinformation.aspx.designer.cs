public partial class aspx_teacher_Modifyinformation
{
    protected global::System.Web.UI.WebControls.HiddenField hidLoginName;
    protected global::System.Web.UI.WebControls.HiddenField hidType;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword oldpwd;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword newpwd;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword suerpwd;
    protected global::System.Web.UI.WebControls.TextBox txtQuestion;
    protected global::System.Web.UI.WebControls.TextBox txtAnswer;
}
