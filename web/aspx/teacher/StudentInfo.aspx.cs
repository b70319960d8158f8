/*
 * Lets a teacher view and edit one user account, chosen by the "login" query-string value. On
 * first load it fills the team list from TeamBL, then loads the user through UserBL and copies the
 * fields into the text boxes, drop-downs and hidden fields. Save builds a new Users object from
 * the form and passes it to UserBL.Edit. Reset stores a fixed default password for the login name
 * held in the hidden field. Every outcome is reported through alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;

public class aspx_teacher_StudentInfo : BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected TextBox txtLoginId;
    protected TextBox txtRealname;
    protected TextBox txtSchoolNo;
    protected DropDownList ddlUserType;
    protected DropDownList ddlUserState;
    protected DropDownList ddlAllTeam;
    protected Button btnSave;
    protected Button btnReset;
    protected HiddenField hidLoginname;
    protected HiddenField hidPwd;
    protected HiddenField hidTeam;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request, so a postback keeps the user's edits from view state
        // instead of reloading the stored values.
        if (!Page.IsPostBack)
        {
            // The team list is filled first so that getUserInfo can later select the user's team
            // among existing items.
            getAllTeam();
            getUserInfo();
        }
    }

    private void getAllTeam()
    {
        DataSet ds = new DataSet();
        LANBEREX.DORTELOR.BL.TeamBL teambl = new LANBEREX.DORTELOR.BL.TeamBL();
        ds = teambl.GetAll();
        // An empty result leaves the drop-down with no items; each item shows TeamName and carries
        // TeamID as its value.
        if (ds.Tables[0].Rows.Count != 0)
        {
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string tid = ds.Tables[0].Rows[i]["TeamID"].ToString();
                string tname = ds.Tables[0].Rows[i]["TeamName"].ToString();
                ddlAllTeam.Items.Add(new ListItem(tname, tid));
            }
        }
    }

    private void getUserInfo()
    {

        string loginid = this.Request.QueryString["login"];
        // Without a login parameter nothing is loaded and the form stays blank.
        if (!(string.IsNullOrEmpty(loginid)))
        {
            UserBL ubl = new UserBL();
            Users user = new Users();
            user = ubl.GetByLoginName(loginid);
            txtLoginId.Text = user.LoginName;
            txtRealname.Text = user.UserName;
            txtSchoolNo.Text = user.UserNo;
            // Type codes are student "1", teacher "2", admin "3"; state codes below use a
            // different order (inactive "1", active "2", blocked "3"), and btnSave_Click reverses
            // both mappings.
            switch (user.UserType)
            {
                case UserTypeEnum.student:
                    ddlUserType.SelectedValue = "1";
                    break;
                case UserTypeEnum.teacher:
                    ddlUserType.SelectedValue = "2";
                    break;
                case UserTypeEnum.admin:
                    ddlUserType.SelectedValue = "3";
                    break;
            }
            switch (user.UserSate)
            {
                case UserSateEnum.active:
                    ddlUserState.SelectedValue = "2";
                    break;
                case UserSateEnum.inactive:
                    ddlUserState.SelectedValue = "1";
                    break;
                case UserSateEnum.blocked:
                    ddlUserState.SelectedValue = "3";
                    break;
            }
            ddlAllTeam.SelectedValue = user.TeamID.ToString();
            hidLoginname.Value = user.LoginName;
            hidTeam.Value = user.TeamID.ToString();
            hidPwd.Value = string.Empty;
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            Users user = new Users();
            user.LoginName = txtLoginId.Text.Trim();
            user.UserName = txtRealname.Text.Trim();
            user.UserNo = txtSchoolNo.Text.Trim();
            // The password is not editable here, so the stored one is reloaded by the login name
            // in the text box and carried through Edit unchanged.
            user.LoginPassWord = new UserBL().GetByLoginName(user.LoginName).LoginPassWord;
            // If the selected code matches no case, the enum keeps its default value.
            UserTypeEnum id = new UserTypeEnum();
            // A non-numeric value makes int.Parse throw, which the catch below turns into the
            // generic failure message.
            int tid = int.Parse(ddlUserType.SelectedValue);
            switch (tid)
            {
                case 1:
                    id = UserTypeEnum.student;
                    break;
                case 2:
                    id = UserTypeEnum.teacher;
                    break;
                case 3:
                    id = UserTypeEnum.admin;
                    break;
            }
            user.UserType = id;
            UserSateEnum uid = new UserSateEnum();
            int sid = int.Parse(ddlUserState.SelectedValue);
            switch (sid)
            {
                case 1:
                    uid = UserSateEnum.inactive;
                    break;
                case 2:
                    uid = UserSateEnum.active;
                    break;
                case 3:
                    uid = UserSateEnum.blocked;
                    break;
            }
            user.UserSate = uid;
            user.TeamID = Convert.ToInt32(ddlAllTeam.SelectedValue);
            UserBL ubl = new UserBL();
            Result res = ubl.Edit(user);
            if (res.Success)
            {
                alert("学生信息修改成功");
            }
            else
            {
                alert(res.Message);
            }
        }
        catch (Exception)
        {
            alert("学生信息修改失败");
        }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        try
        {
            // Uses the hidden field rather than the text box, so the reset targets the user loaded
            // on first view even if the login box was changed.
            string loginname = hidLoginname.Value;
            string pwd = "123456";
            // Two passes: "123456" is hashed with Utils.MD5, then that hash is hashed again, and
            // the stored value is the second result.
            for (int i = 0; i < 2; i++)
            {
                pwd = Utils.MD5(pwd);
            }
            UserBL ubl = new UserBL();
            Result res = ubl.RePassword(loginname, pwd);
            if (!res.Success)
            {
                alert(res.Message);
            }
            else
            {
                alert("密码重置成功，新密码为：123456");
            }
        }
        catch (Exception)
        {
            alert("密码重置失败");
        }
    }
}
