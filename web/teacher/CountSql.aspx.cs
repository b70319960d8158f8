/*
 * Handles two kinds of first-load request. A request whose "mod" is "sql" updates one count-SQL
 * entry and replies with plain text. Any other request binds the SysDA.CountSql data set to the
 * repForm repeater.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;

public partial class teacher_CountSql : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.Params["mod"]))
            {
                string mod = Request.Params["mod"];
                if (mod == "sql")
                {
                    string id = Request.Params["id"].ToString();
                    string val = Request.Params["val"].ToString();
                    // Underscores in the incoming id become dots before the update, so "a_b" is
                    // stored against "a.b".
                    Result res = new SysDA().UpdateCountSql(id.Replace("_", "."), val);
                    if (res.Success)
                    {
                        Response.Write("true");
                    }
                    else
                    {
                        Response.Write(res.Message);
                    }
                    // Ending the response keeps the page markup from being appended after the
                    // "true" or error text, and return skips the repeater binding below.
                    Response.End();
                    return;
                }
            }
            System.Data.DataSet dt = new SysDA().CountSql();
            repForm.DataSource = dt;
            repForm.DataBind();
        }
    }    
}
