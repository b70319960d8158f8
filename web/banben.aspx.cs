/*
 * Binds the data set from TemplateDA.getversion to the rplist repeater on the first request only;
 * postbacks skip the query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.DORTELOR.DA;

public partial class banben : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            TemplateDA T = new TemplateDA();
            DataSet dataset= T.getversion();
            rplist.DataSource = dataset;
            rplist.DataBind();

        }
    }
}
