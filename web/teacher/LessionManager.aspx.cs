/*
 * Code-behind with an empty Page_Load, so the page does no server-side work and renders its markup
 * as is.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;



using LANBEREX.Common;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using System.Data.SqlClient;
using log4net;

public partial class teacher_LessionManager : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

}
