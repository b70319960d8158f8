/*
 * Picks the start page for the main frame: the two listed login names get Data_Search.aspx and
 * everyone else gets NesList.aspx. It also puts the user type in a hidden field and the configured
 * system title into PageTitle for the markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LANBEREX.DORTELOR.Entity;
public partial class aspx_teacher_index : BasePage
{
    protected string url = string.Empty;
    protected string PageTitle ="";
    protected void Page_Load(object sender, EventArgs e)
    {
        Users u = base.getUser();
        switch (u.LoginName)
        {
            case "sadmin":
            case "radmin":
                url = "Data_Search.aspx";
                break;
            default:
                url = "NesList.aspx";
                break;
        }
       
            
        
        this.hidadmin.Value = u.UserType.ToString();
        PageTitle = MyConfig.SystemTitle;
    }
    
}
