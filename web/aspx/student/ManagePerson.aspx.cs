/*
 * On first load, fills the profile form from the current user's record. On submit, it checks the
 * old password, stores the new one, and then saves the security question and answer. Passwords are
 * hashed with two MD5 passes before they reach UserBL, so the old and new passwords use the same
 * double-hashed form. Every path through the submit handler ends in a single alert.
 */
using System;
using System.Web;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;

public partial class aspx_student_ManagePerson : BasePage
{
    UserBL bl = new UserBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Filling only on the first request keeps postbacks from overwriting what the user typed
        // with the stored values.
        if (!Page.IsPostBack)
        {
            getPersonInfo();
        }
    }

    private void getPersonInfo()
    {
        Users u = bl.GetByLoginName(getUser().LoginName);
        txtRealname.Text = u.UserName;
        hidLoginName.Value = u.LoginName;
        hidType.Value = u.UserType.ToString();
        txtQuestion.Text = u.Question;
        txtAnswer.Text = u.Answer;
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string old = txtOldPwd.Text;
        string newpwd = txtNewPwd.Text;
        string confirm = txtConfirmPwd.Text;

        // If any of the three boxes is empty, nothing is verified or changed and only the
        // empty-password alert is shown.
        if (!string.IsNullOrEmpty(newpwd) && !string.IsNullOrEmpty(confirm) && !string.IsNullOrEmpty(old))
        {
            for (int i = 0; i < 2; i++)
            {
                old = LANBEREX.Common.Utils.MD5(old);
            }
            string loginname = getUser().LoginName;
            string realname = string.Empty;
            Result vp_result = bl.VerifyPassword(loginname, old, out realname);
            if (vp_result.Success)
            {
                // The mismatch check comes only after the old password passes, so a wrong old
                // password is reported first.
                if (newpwd == confirm)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        newpwd = LANBEREX.Common.Utils.MD5(newpwd);
                    }
                    var result = bl.RePassword(getUser().LoginName, newpwd);

                    if (!result.Success) //修改失败
                    {
                        alert(result.Message);
                        return;
                    }
                    else
                    {
                        //修改密保问题
                        bl.SetQuestion(loginname, txtQuestion.Text, txtAnswer.Text);

                        alert("密码修改成功，请牢记");
                        return;
                    }
                }
                else
                {
                    alert("两次输入的密码不一致");
                    return;
                }
            }
            else
            {
                alert("您输入的原始密码不正确，请重新输入");
                return;
            }
        }
        else
        {
            alert("您输入的密码不能为空");
        }
    
    }
}
