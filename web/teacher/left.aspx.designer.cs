public partial class teacher_left
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl txt_1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl txt_2;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dataauting;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl shujuguanli;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl tianbao;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Tbao;
    protected global::System.Web.UI.WebControls.Literal Menu;
    protected global::System.Web.UI.WebControls.Literal Literal1;
}
