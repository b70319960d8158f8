public partial class teacher_DA_TwoDepartmentAdd
{
    protected global::System.Web.UI.WebControls.Label lab_TxtID;
    protected global::System.Web.UI.WebControls.TextBox txtID;
    protected global::System.Web.UI.WebControls.Label lab_TxtName;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnEdit;
}
