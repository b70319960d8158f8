/*
 * Edits the start and end times of the record named by the id request parameter. The first request
 * fills the two text boxes and the sign field from the first row that GetListbyid returns.
 * btnedit_Click reads id again and passes the edited texts to updatedatalist unchanged. It then
 * shows a success message that names SaveCallBack as its callback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.Common;

public partial class teacher_editdatetime : System.Web.UI.Page
{
    protected string sign = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With no id, or with no matching row, both boxes and sign stay empty.
            string id = Request.Params["id"];
            if (!string.IsNullOrEmpty(id))
            {
                LANBEREX.DORTELOR.DA.DB_DateTime p = new LANBEREX.DORTELOR.DA.DB_DateTime();
                DataSet ds = p.GetListbyid(id);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    statrtime.Text = ds.Tables[0].Rows[0]["statrtime"].ToString();
                    endtime.Text = ds.Tables[0].Rows[0]["endtime"].ToString();
                    sign = ds.Tables[0].Rows[0]["sign"].ToString();
                }
            }
        }
    }
    protected void btnedit_Click(object sender, EventArgs e)
    {
        string id = Request.Params["id"];
        // Without an id nothing is saved and no message appears.
        if (!string.IsNullOrEmpty(id))
        {
            LANBEREX.DORTELOR.DA.DB_DateTime p = new LANBEREX.DORTELOR.DA.DB_DateTime();
            p.updatedatalist(id, statrtime.Text,endtime.Text);
            MessageBox.Show(this, "修改成功", AlertType.Success, "SaveCallBack");
        }
    }
}
