/*
 * Opens and closes data collection for the current school and keeps a planned stop time. On first
 * load, Year_Init reads the current school record, fills the locked ID and year fields, and sets
 * the Start and Stop buttons from the record's readOnly value. The save, stop and time handlers
 * each send the locked school ID to DA_BaseManagerBL, so they depend on Year_Init having filled
 * txtID first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;

public partial class teacher_DataLock : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request reads the record, and postbacks keep the fields and button states
        // from the earlier render.
        if (!this.IsPostBack)
        {
            Year_Init();
        }
    }

    /// <summary>
    /// 判断作为入学年份信息是否为空
    /// </summary>
    private void Year_Init()
    {
        DA_BaseManagerBL bllDA_Program = new DA_BaseManagerBL();
        CurrentSchool csInfo = bllDA_Program.Get_CurrentInfo();
        // Without a current school record the page cannot work, so a startup script shows an
        // alert, sends the browser to the school maintenance page with type=0 and leaves every
        // field empty.
        if (csInfo == null)
        {
            this.Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "ss", "<script type=\"text/javascript\" language=\"javascript\">alert('请维护学校信息');window.location.href='SchoolInfo_Manager.aspx?type=0';</script>");
            return;
         }
        this.txtID.Text = csInfo.currentSchoolID;
        this.txtID.Enabled = false;
        this.ddlYear.Items.Add(csInfo.currentYear);
        this.ddlYear.Enabled = false;
        // A readOnly value of "r", or no value at all, means collection is closed, so only Start
        // is enabled. Any other value counts as running, so only Stop is enabled.
        if ("r".Equals(csInfo.readOnly) || string.IsNullOrEmpty(csInfo.readOnly))
        {
            btnStart.Enabled = true;
            btnStop.Enabled = false;
            ltrState.Text = "数据采集未开启";
        }
        else 
        {
            btnStart.Enabled = false;
            btnStop.Enabled = true;
            ltrState.Text = "<span style='color:red;'>数据采集进行中<span>";
        }
        txtTime.Text = csInfo.PrestopTime;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        CurrentSchool csInfo=null ;
        DateTime stopTime;
        // An empty stop time is accepted and clears the planned stop. A non-empty time must parse
        // and fall strictly after the server's current time. For example, a time one minute in the
        // past goes to the else branch and nothing is saved.
        if (string.IsNullOrEmpty(txtTime.Text.Trim()))
        {
            csInfo = new CurrentSchool();
            csInfo.currentSchoolID = this.txtID.Text.Trim();
            csInfo.PrestopTime = "";
        }
        else if (DateTime.TryParse(txtTime.Text, out stopTime) && DateTime.Compare(DateTime.Now, stopTime) < 0)
        {
            csInfo = new CurrentSchool();
            csInfo.currentSchoolID = this.txtID.Text.Trim();
            csInfo.PrestopTime = txtTime.Text.Trim();
        }
        else
        {
            alert("停止采集时间不能早于当前时间，请重新输入");
            return;
        }
        // The record sent to CollectStart carries only the school ID and the planned stop time.
        Result ret = new DA_BaseManagerBL().CollectStart(csInfo);
        if (ret.Success)
        {
            MessageBox.Show(this, "数据采集已经开始", AlertType.Success, "SaveCallBack");
        }
        else
        {
            alert("系统异常，数据采集未能开始");
        }
    }

    protected void btnStop_Click(object sender, EventArgs e)
    {
        Result ret = new DA_BaseManagerBL().CollectStop(this.txtID.Text.Trim());
        if (ret.Success)
        {
            MessageBox.Show(this, "数据采集已经结束", AlertType.Success, "SaveCallBack");
        }
        else
        {
            alert("系统异常，数据采集未能结束");
        }
    }

    /// <summary>
    /// Stores only the planned stop time, using the same check as btnSave_Click, and does not
    /// change whether collection is running.
    /// </summary>
    protected void btnTime_Click(object sender, EventArgs e)
    {
        CurrentSchool csInfo = null;
        DateTime stopTime;
        if (string.IsNullOrEmpty(txtTime.Text.Trim()))
        {
            csInfo = new CurrentSchool();
            csInfo.currentSchoolID = this.txtID.Text.Trim();
            csInfo.PrestopTime = txtTime.Text.Trim();
        }
        else if (DateTime.TryParse(txtTime.Text, out stopTime) && DateTime.Compare(DateTime.Now, stopTime) < 0)
        {
            csInfo = new CurrentSchool();
            csInfo.currentSchoolID = this.txtID.Text.Trim();
            csInfo.PrestopTime = txtTime.Text.Trim();
        }
        else
        {
            alert("停止采集时间不能早于当前时间，请重新输入");
            return;
        }

        Result ret = new DA_BaseManagerBL().StopTimeSave(csInfo);
        if (ret.Success)
        {
            MessageBox.Show(this, "停止采集时间已经保存", AlertType.Success, "SaveCallBack");
        }
        else
        {
            alert("系统异常，停止采集时间未能保存");
        }
    }
}
