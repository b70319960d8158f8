/*
 * Only casts Context.Profile and Context.ApplicationInstance to typed properties. Page_Load is
 * empty. The page derives from Page rather than BasePage, so no BasePage behaviour applies here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;

public partial class student_spliter : System.Web.UI.Page
{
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
    }
}
