/*
 * Shows one form's name, description and field list for editing, chosen by the ID request
 * parameter. loadData reads two tables from getFormInfo: table 0 holds the form's header row and
 * table 1 its fields, which are reshaped and bound to the repeater. It also writes a script
 * variable, initselect, that pairs each field ID with a validation code. Saving writes the name
 * and description back and reloads, and the add button goes to FormsAdd.aspx with the same ID and
 * pageIndex.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.BL;

public partial class teacher_Forms : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.txtPageIndex.Value = Convert.ToString(Request.Params["pageIndex"]);
            loadData();
        }
    }
    protected void loadData()
    {
        // Nothing loads without a non-empty ID, and a non-numeric ID makes int.Parse throw.
        if (Request.Params["ID"] != null && Request.Params["ID"].ToString() != "")
        {
            this.txtFormID.Value = Request.Params["ID"].ToString();

            FormsManageBL FormBll = new FormsManageBL();

            DataSet ds = FormBll.getFormInfo(int.Parse(Request.Params["ID"].ToString()));
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.txtFormName.Text = ds.Tables[0].Rows[0]["软件显示表单名称"].ToString();
                this.txtDescription.Text = ds.Tables[0].Rows[0]["表单说明"].ToString();
                string jsonObj = "";
                for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    // The display column is rewritten in place as text. "no" becomes "false" and
                    // every other value becomes "true".
                    if (ds.Tables[1].Rows[i]["display"].ToString() == "no")
                    {
                        ds.Tables[1].Rows[i]["display"] = "false";
                    }
                    else
                    {
                        ds.Tables[1].Rows[i]["display"] = "true";
                    }
                    // The first marker found in the template sets the code, checked in this order:
                    // max length gives 1, number gives 2, length range gives 3, and none gives 0.
                    // A template with both the max length and number markers gets 1.
                    if (ds.Tables[1].Rows[i]["template"].ToString().IndexOf("validate:lenth:max") > -1)
                    {
                        jsonObj += "{'id':'" + ds.Tables[1].Rows[i]["ID"] + "','value':'1'}";
                    }
                    else if (ds.Tables[1].Rows[i]["template"].ToString().IndexOf("validate:number") > -1)
                    {
                        jsonObj += "{'id':'" + ds.Tables[1].Rows[i]["ID"] + "','value':'2'}";
                    }
                    else if (ds.Tables[1].Rows[i]["template"].ToString().IndexOf("validate:betweenlenth:min1") > -1)
                    {
                        jsonObj += "{'id':'" + ds.Tables[1].Rows[i]["ID"] + "','value':'3'}";
                    }
                    else
                    {
                        jsonObj += "{'id':'" + ds.Tables[1].Rows[i]["ID"] + "','value':'0'}";
                    }
                    // A comma goes after every entry except the last, so two fields give
                    // [{...},{...}] and no fields give [].
                    if ((ds.Tables[1].Rows.Count - 1) != i)
                    {
                        jsonObj += ",";
                    }
                }
                jsonObj = "[" + jsonObj + "]";
                Response.Write("<script> var initselect=" + jsonObj + ";</script>");
                this.repForm.DataSource = ds.Tables[1];
                this.repForm.DataBind();
            }
        }
    }

    protected void Button3_Click(object sender, EventArgs e)
    {
        FormsManageBL FormBll = new FormsManageBL();
        // txtFormID was filled from the ID parameter on first load, so it must hold a number here
        // or int.Parse throws.
        bool flag = FormBll.saveForm(int.Parse(this.txtFormID.Value), this.txtFormName.Text, this.txtDescription.Text);
        if (flag == true)
        {
            Response.Write("<script>alert('数据保存成功')</script>");
        }
        else
        {
            Response.Write("<script>alert('数据保存失败!请查看错误软件日志')</script>");

        }
        // Reloading rebuilds the field list and writes initselect again, because Page_Load only
        // loads on the first request.
        loadData();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("FormsAdd.aspx?ID=" + Request.Params["ID"] + "&pageIndex=" + Request.Params["pageIndex"]);
    }
}
