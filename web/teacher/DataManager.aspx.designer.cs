public partial class teacher_DataManager
{
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.HtmlControls.HtmlTable table1;
    protected global::System.Web.UI.WebControls.DataList DataList1;
}
