/*
 * Lets the logged-in user change their password and security question. On first load the login
 * name and user type go into hidden fields, and the current question and answer are fetched into
 * text boxes. subpwd_Click checks the inputs, verifies the old password, and writes the new
 * password. Only if that succeeds does it write the question and answer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;
using LANBEREX.DORTELOR.BL;
public partial class aspx_teacher_Modifyinformation : BasePage
{
    /// <summary>
    /// A single business object per page instance serves both Page_Load and the click handler.
    /// </summary>
    UserBL user = new UserBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hidLoginName.Value = base.getUser().LoginName;
            hidType.Value = base.getUser().UserType.ToString();
            txtQuestion.Text = user.GetQuestion(hidLoginName.Value);
            txtAnswer.Text = user.GetAnswer(hidLoginName.Value);
        }
    }



    protected void subpwd_Click(object sender, EventArgs e)
    {
        Users u = base.getUser();
        if (string.IsNullOrEmpty(oldpwd.Value) || string.IsNullOrEmpty(newpwd.Value))
        {
            base.alert("密码不能为空!");
            return;
        }

        if (string.IsNullOrEmpty(txtQuestion.Text.Trim()) || string.IsNullOrEmpty(txtAnswer.Text.Trim()))
        {
            base.alert("密码问题，密码答案不能为空!");
            return;
        }

        // The old password is MD5-hashed twice so that it reaches VerifyPassword in the same form
        // as the new password, which is hashed the same way before it is stored.
        string pwd = LANBEREX.Common.Utils.MD5(oldpwd.Value);
        pwd = LANBEREX.Common.Utils.MD5(pwd);
        string tipmsg = string.Empty;
        LANBEREX.DORTELOR.Entity.Result vpsw = user.VerifyPassword(u.LoginName, pwd, out tipmsg);

        if (vpsw.Success)
        {
            if (newpwd.Value == suerpwd.Value)
            {
                string newpassword = LANBEREX.Common.Utils.MD5(newpwd.Value);
                newpassword = LANBEREX.Common.Utils.MD5(newpassword);
                LANBEREX.DORTELOR.Entity.Result r = user.RePassword(u.LoginName, newpassword);
                if (r.Success)
                {
                    // The question and answer are saved only after RePassword has succeeded.
                    user.SetQuestion(u.LoginName, txtQuestion.Text, txtAnswer.Text);
                    MessageBox.Show(this, "恭喜！您的密码修改成功，请牢记！", AlertType.Ok, "SaveCallBack");
                }
                else
                {
                    base.alert(r.Message);
                }
            }
            else
            {
                base.alert("您两次输入的密码不匹配，请重新输入！");
            }
        }
        else
        {
            base.alert("您输入的原始密码不正确，请重新输入！");
        }
    }

    
}
