/*
 * Hands the entered name to QueryTeacher.aspx through the session key tianbaochaxun and then
 * redirects, so the target page must read that key.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class teacher_tianbaochaxun : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void btnsearch_Click(object sender, EventArgs e)
    {
        
            Session["tianbaochaxun"] = txtname.Value;
            
            Response.Redirect("QueryTeacher.aspx");
       
    }
}
