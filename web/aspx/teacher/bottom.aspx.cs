/*
 * An empty-bodied page: Page_Load does nothing, and checkLogining is overridden with an empty
 * body, replacing whatever the base class does there.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class aspx_teacher_bottom : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected override void checkLogining()
    {

    }
}
