/*
 * Form for adding or editing one second-level department (code 二级代码, name 二级院系). On the first
 * request, a "flag" query value of "edit" loads the record named by the "id" query value into the
 * boxes. It also locks the code box and shows the edit button. Any other flag shows the save
 * button instead. With no flag, Page_Init does not run and the buttons keep their markup settings.
 * Save adds the code and name; edit updates the name by the query-string id. Each one registers a
 * redirect to DA_TwoDepartment.aspx when it succeeds.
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
using LANBEREX.DORTELOR.Entity;

public partial class teacher_DA_TwoDepartmentAdd : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["flag"] != null)
            {
                string flag = Request["flag"].ToString();
                Page_Init(flag);
            }
        }
    }
    /// <summary>
    /// 加载二级院系信息
    /// </summary>
    /// <param name="flag"></param>
    private void Page_Init(string flag)
    {
        lab_TxtID.Text = "二级代码";
        lab_TxtName.Text = "二级院系";
        
        // The comparison is case-sensitive, so only the exact string "edit" opens the form in edit
        // mode.
        if ("edit".Equals(flag))
        {
            txtID.ReadOnly = true;
            btnSave.Visible = false;
            btnEdit.Visible = true;
            DA_BaseManagerBL aBll = new DA_BaseManagerBL();
            DA_TwoDepartemtBL dptBll = new DA_TwoDepartemtBL();
            DataSet ds = null;
            ds = new LANBEREX.DORTELOR.DA.DA_TwoDepartemtDA().getDatsetByID(Request["id"].ToString());
            // Covers a null DataSet, a DataSet with no tables, and an empty first table; in each
            // case editing is disabled and a not-found message names the id.
            if (ds != null && ds.Tables.Count != 0 &&ds.Tables[0].Rows.Count!=0)
            {
                txtID.Text = ds.Tables[0].Rows[0]["二级代码"].ToString();
                txtName.Text = ds.Tables[0].Rows[0]["二级院系"].ToString();

            }
            else
            {
                this.btnEdit.Visible = false;
                this.alert("" + lab_TxtID.Text+ "为：" + Request["id"].ToString() + "的相关信息不存在");
            }
        }
        else
        {
            this.btnSave.Visible = true;
            this.btnEdit.Visible = false;
        }
    }
    /// <summary>
    /// 添加数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        
        string dptId = txtID.Text.Trim();
        string dptName = txtName.Text.Trim();
        // Only the name is required here; an empty code is still sent to Add_TwoDepartemt, which
        // decides whether to accept it.
        if (string.IsNullOrEmpty(dptName))
        {
            alert("请填写" + lab_TxtName.Text.Trim());
            return;
        }
        DA_BaseManagerBL aBll = new DA_BaseManagerBL();
        DA_TwoDepartemtBL dptBll = new DA_TwoDepartemtBL();
        Result rst = null;
        try
        {
            rst = dptBll.Add_TwoDepartemt(dptId, dptName);
            if (rst.Success)
            {
                alert("数据提交成功");

                // ViewState["type"] is concatenated as is; when nothing is stored there, the value
                // is null and the URL ends in "type=".
                string js = "<script type='text/javascript'>window.location='DA_TwoDepartment.aspx?type=" + this.ViewState["type"] + "';</script>";
                this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "", js);
            }
            else
            {
                alert("数据提交失败-" + rst.Message);
            }
        }
        catch (Exception exc)
        {
            alert(exc.Message);
        }
    }
    /// <summary>
    /// 修改数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        // The record id comes from the query string and not from txtID, so the read-only code box
        // cannot change which record is updated.
        if (Request.QueryString["id"] != null)
        {
            string id = Request.QueryString["id"].ToString();
            string name = txtName.Text.Trim();

            if (string.IsNullOrEmpty(name))
            {
                alert("请填写" + lab_TxtName.Text.Trim());
                return;
            }

            DA_BaseManagerBL aBll = new DA_BaseManagerBL();
            DA_TwoDepartemtBL dptBll = new DA_TwoDepartemtBL();
            Result rst = null;
            try
            {
                // Update_DepCode takes the new name first and the id second.
                rst = dptBll.Update_DepCode(name, id);
                if (rst.Success)
                {
                    alert("数据提交成功");
                    string js = "<script type='text/javascript'>window.location='DA_TwoDepartment.aspx';</script>";
                    this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "", js);
                }
                else
                {
                    alert("数据提交失败-" + rst.Message);
                }
            }
            catch (Exception exc)
            {
                alert(exc.Message);
            }
        }
    }
}
