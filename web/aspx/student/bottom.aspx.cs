/*
 * Supplies the page title from MyConfig.SystemTitle to the page markup on every load. It also
 * overrides the login check with an empty body, so this page adds no login check of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;

public partial class aspx_student_bottom : BasePage
{
    protected string SystemTitle = "";

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        SystemTitle = MyConfig.SystemTitle;        
    }

    /// <summary>
    /// The body is left empty so that loading this frame does no login check.
    /// </summary>
    protected override void checkLogining()
    {
        //处于此js所在网页，已经是登录状态
    }
}
