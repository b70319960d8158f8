/*
 * Lists the forms the user may fill and lets them copy an earlier year's data into the current
 * year. The first load fills the year list, selects the current year from Get_CurrentInfo and
 * binds; changing the year rebinds; a read-only "r" flag freezes the year list and the copy
 * button.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class student_PermissionList : BasePage
{
    /// <summary>
    /// 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {

            //初始年份
            int currentYear = DateTime.Now.Year;
            // This offers eight years, from the current calendar year down to seven before it; the
            // stored current year must be among them, or setting SelectedValue throws.
            for (int i = currentYear; i > currentYear - 8; i--)
            {
                this.txtYear.Items.Add(new ListItem(i.ToString(), i.ToString()));
            }
            LANBEREX.DORTELOR.Entity.CurrentSchool cs = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL().Get_CurrentInfo();
            txtYear.SelectedValue = cs.currentYear;
            //绑定

            databd();

            // This check runs after databd, so a read-only flag overrides the copy button state
            // that databd set.
            if (cs.readOnly == "r")
            {

                Miaoshu.Text = "数据被管理员冻结准备导出，暂时无法操作！";
                txtYear.Enabled = false;
                CopyDataBtn.Enabled = false;
            }
        }
    }

    protected void txtYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        databd();
    }

    private void databd()
    {
        LANBEREX.DORTELOR.Entity.Users u = (LANBEREX.DORTELOR.Entity.Users)Session["user"];
        if (u == null)
        {
            Response.Write("<script>alert('用户登录失效!')</script>");
            return;
        }
        //获取当前年份

        string currentYear = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL().Get_CurrentInfo().currentYear;
        this.CopyDataBtn.Text = "复制[" + txtYear.SelectedValue + "]年 数据到[" + currentYear + "]年";
        // Copying is enabled only from a year other than the current one.
        if (currentYear != txtYear.SelectedValue)
        {
            this.CopyDataBtn.Enabled = true;
        }
        else
        {
            this.CopyDataBtn.Enabled = false;
        }

        pemissionListTable.DataSource = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getFromByUser(u.UserID);
        pemissionListTable.DataBind();
    }

    protected void CopyDataBtn_Click(object sender, EventArgs e)
    {
        string currentYear = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL().Get_CurrentInfo().currentYear;
        // The selected year is the source and the current year the target; txtCopyDataID's
        // client-set value is passed through unchanged.
        new LANBEREX.DORTELOR.DA.GetEditPermissionDA().CopyData(txtYear.SelectedValue, currentYear, txtCopyDataID.Value, getUser().UserID.ToString());
        Response.Write("<script>alert('操作完成!');</script>");

    }
}
