public partial class teacher_QueryPopedom
{
    protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
    protected global::System.Web.UI.WebControls.TextBox txtSeachUserName;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
