/*
 * Sets the title field from configuration and calls GetCrouseGroup on every load, postbacks
 * included. It overrides checkLogining with an empty body.
 */
using System;
using LANBEREX.DORTELOR.Entity;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class aspx_student_index : BasePage
{
    protected string SystemTitle = "";

    protected void Page_Load(object sender, EventArgs e)
    {
       
        SystemTitle = MyConfig.SystemTitle;
        GetCrouseGroup();
    }

    protected override void checkLogining()
    {
    }
}
