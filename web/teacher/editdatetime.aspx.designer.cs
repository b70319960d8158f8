public partial class teacher_editdatetime
{
    protected global::System.Web.UI.WebControls.TextBox statrtime;
    protected global::System.Web.UI.WebControls.TextBox endtime;
}
