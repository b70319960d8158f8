public partial class aspx_student_ManagePerson
{
    protected global::System.Web.UI.WebControls.HiddenField hidLoginName;
    protected global::System.Web.UI.WebControls.HiddenField hidType;
    protected global::System.Web.UI.WebControls.TextBox txtRealname;
    protected global::System.Web.UI.WebControls.TextBox txtOldPwd;
    protected global::System.Web.UI.WebControls.TextBox txtNewPwd;
    protected global::System.Web.UI.WebControls.TextBox txtConfirmPwd;
    protected global::System.Web.UI.WebControls.TextBox txtQuestion;
    protected global::System.Web.UI.WebControls.TextBox txtAnswer;
}
