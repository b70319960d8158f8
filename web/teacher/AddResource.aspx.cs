/*
 * Builds a form for adding, viewing or editing one teaching resource. On first load the permission
 * and type dropdowns are bound from XML files under App_Data. If an Rid query value is given, that
 * resource is then fetched for the current user and copied into the form. The type query value
 * either locks the form (View) or turns the button into an update (Edit). btnAdd_Click builds a
 * Resource from the form and adds or updates it depending on the button's CommandName. It then
 * alerts the outcome and, on success, sends the browser to ResourceCenter.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;

public partial class teacher_AddResource : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only on the first request, so a postback keeps what the user typed instead of reloading
        // it.
        if (!IsPostBack)
        {
            LoadResourseType();
            LoadPermission();
            // LoadInfo must run after both lists are bound, because setting SelectedValue needs
            // the items to exist already.
            LoadInfo();
        }
    }
    private void LoadInfo()
    {
        // A missing Rid becomes -1, which skips the lookup and leaves an empty form; a non-numeric
        // Rid makes int.Parse throw.
        int id = Request.QueryString["Rid"] != null ? int.Parse(Request.QueryString["Rid"]) : -1;
        string type = Request.QueryString["type"] != null ? Request.QueryString["type"] : "";
        ResourceBL bl = new ResourceBL();
        DataSet ds = new DataSet();
        if (id != -1)
        {
            ds = bl.GetResource(" and ResourceID=" + id, getUser().UserID);
        }
        // With no matching row, nothing is filled in, so the page acts as a blank add form.
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            this.DrpPermission.SelectedValue = ds.Tables[0].Rows[0]["Permission"].ToString();
            this.DrpResourseType.SelectedValue = ds.Tables[0].Rows[0]["ResourseType"].ToString();
            this.txtResourseTitle.Text = ds.Tables[0].Rows[0]["ResourseTitle"].ToString();
            this.resourceContent.Value = ds.Tables[0].Rows[0]["ResourseContent"].ToString();

        }
        if (type == "View")
        {
            // The content editor is not disabled here; only the button is hidden, so view mode
            // cannot submit.
            DrpPermission.Enabled = false;
            DrpResourseType.Enabled = false;
            txtResourseTitle.Enabled = false;
            btnAdd.Visible = false;
        }
        if (type == "Edit")
        {
            btnAdd.Text = "修改";
            // Changing CommandName is what makes btnAdd_Click take the update branch instead of
            // the add branch.
            btnAdd.CommandName = "Edit";
        }

    }
    private void LoadPermission()
    {
        DataSet ds = new DataSet();
        ds.ReadXml(Server.MapPath("../App_Data/Permission.xml"));
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            DrpPermission.DataSource = ds;
            DrpPermission.DataTextField = "name";
            DrpPermission.DataValueField = "value";
            DrpPermission.DataBind();
        }
    }
    private void LoadResourseType()
    {
        DataSet ds = new DataSet();
        ds.ReadXml(Server.MapPath("../App_Data/ResourceType.xml"));
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            DrpResourseType.DataSource = ds;
            DrpResourseType.DataTextField = "name";
            DrpResourseType.DataValueField = "value";
            DrpResourseType.DataBind();
        }
    }
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        Resource res = new Resource();
        int id = Request.QueryString["Rid"] != null ? int.Parse(Request.QueryString["Rid"]) : -1;

        res.Permission = int.Parse(this.DrpPermission.SelectedValue.Trim());
        res.ResourseType = int.Parse(this.DrpResourseType.SelectedValue.Trim());
        res.ResourseTitle = txtResourseTitle.Text.Trim();
        res.ResourseContent = this.resourceContent.Value.Trim();
        res.ResourceID = id;
        // Attachment is always saved as an empty string, and the author is always the logged-in
        // user.
        res.Attachment = "";
        res.Author = getUser().UserID;
        ResourceBL resBL = new ResourceBL();
        Result r = new Result();
        Button btn = (Button)sender;
        string msg = string.Empty;
        // Only the exact value "Add" inserts; any other CommandName updates by ResourceID, which
        // is -1 when Rid is absent.
        if (btn.CommandName == "Add")
        {
            r = resBL.Add(res);
            if (r.Success)
                msg = "添加成功";
            else
                msg = "添加失败,";
        }
        else
        {
            r = resBL.UpdateByResourseID(res);
            if (r.Success)
                msg = "修改成功";
            else
                msg = "修改失败,";
        }
        if (r.Success)
        {
            Page.ClientScript.RegisterStartupScript(GetType(), "success", "alert('" + msg + "!!!');window.location.href='ResourceCenter.aspx'", true);
        }
        else
        {
            // On failure the message from the business layer is appended to the short failure text
            // before it is alerted.
            msg += r.Message;
            Page.ClientScript.RegisterStartupScript(GetType(), "error", "alert('" + msg + "')", true);

        }
    }
}
