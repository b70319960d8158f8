public partial class teacher_zhuanyeku_list
{
    protected global::System.Web.UI.WebControls.Repeater rplist;
}
