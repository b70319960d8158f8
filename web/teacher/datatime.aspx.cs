/*
 * Binds the list from DB_DateTime.GetList to a repeater on the first request only; postbacks rely
 * on view state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.DA;

public partial class teacher_datatime : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DB_DateTime bll=new DB_DateTime();
            rplist.DataSource = bll.GetList();
            rplist.DataBind();

        }
    }
}
