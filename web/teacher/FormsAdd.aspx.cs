/*
 * Adds one field, built from the entered values, to the form named by the ID request parameter,
 * then goes back to Forms.aspx with the same ID and pageIndex.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.BL;

public partial class teacher_FormsAdd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void SaveBtn_Click(object sender, EventArgs e)
    {
        string name = this.txtField.Text.Trim();
        string dbname = this.txtDateType.SelectedValue.Trim();
        string showname = "";
        string dataV = this.txtDataFormat.Text.Trim();
        string datalength = this.txtDataLength.Text.Trim();
        // The show checkbox is stored as "yes" or "no". Forms.aspx treats only "no" as hidden.
        if (this.txtIsShow.Checked == true)
        {
            showname = "yes";
        }
        else
        {
            showname = "no";
        }
        string beizhu = this.txtNote.Text.Trim();
        string colSN = this.txtSN.Text.Trim();
        FormsManageBL FormBll = new FormsManageBL();
        // A missing or non-numeric ID makes int.Parse throw before anything is added.
        FormBll.AddFormsField(int.Parse(Request.Params["ID"]), name, this.txtTrueField.Text.Trim(), dbname, showname, beizhu, colSN, datalength, dataV);
        Response.Redirect("Forms.aspx?ID=" + Request.Params["ID"] + "&pageIndex=" + Request.Params["pageIndex"]);
    }
}
