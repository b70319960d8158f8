public partial class teacher_DataLock
{
    protected global::System.Web.UI.WebControls.TextBox txtID;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.Literal ltrState;
    protected global::System.Web.UI.WebControls.TextBox txtTime;
    protected global::System.Web.UI.WebControls.Button btnStart;
    protected global::System.Web.UI.WebControls.Button btnStop;
}
