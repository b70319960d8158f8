public partial class teacher_DA_BaseInfoManeger_Batch
{
    protected global::System.Web.UI.WebControls.Literal ltrTitle;
    protected global::System.Web.UI.WebControls.HyperLink hl_Template;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
    protected global::System.Web.UI.WebControls.FileUpload fu_Files;
}
