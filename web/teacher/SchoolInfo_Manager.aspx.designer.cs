public partial class teacher_SchoolInfo_Manager
{
    protected global::System.Web.UI.WebControls.TextBox txtID;
    protected global::System.Web.UI.WebControls.Label LabelID;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
}
