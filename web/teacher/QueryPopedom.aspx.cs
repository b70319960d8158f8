/*
 * Looks up permissions for a user name under the chosen radio option and binds the returned table
 * to GridView1 when the search button is clicked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.DA;
using LANBEREX.Common;
using LANBEREX.DORTELOR.BL;
using System.Data.SqlClient;
public partial class teacher_QueryPopedom : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
        }
    }

    protected void SeachUserBtn_Click(object sender, EventArgs e)
    {
        // With no option selected nothing is queried and the grid is not rebound.
        if (RadioButtonList1.SelectedValue != "")
        {
            // The user name is trimmed and single quotes are removed before the query.
            DataTable dt = new GetEditPermissionDA().QueryPopedom(RadioButtonList1.SelectedValue, this.txtSeachUserName.Text.Trim().Replace("'", ""));
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }
    }
}
