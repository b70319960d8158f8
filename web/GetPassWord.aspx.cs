/*
 * Resets a user's password after a security question. If the typed answer equals the answer UserBL
 * returns for the login name, it makes a random numeric password, shows it in ReMsg and an alert,
 * and stores its double MD5 hash through RePassword.
 */
#region Using Directives
using System;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.Common;
#endregion

public partial class GetPassWord : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #region 确认按钮
    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        string Userid = txtloginname.Text.Trim();
        // A blank login name ends the click without any message.
        if (Userid == "") { return; }
        UserBL Ulog = new UserBL();
        string str = Ulog.GetAnswer(Userid);
        if (str == txtAnswer.Text.Trim())//答案录入正确
        {
            byte[] randomBytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            // The random unsigned value modulo (int.MaxValue - 100000), plus 100000, lands between
            // 100000 and int.MaxValue - 1, so the sum cannot overflow; a raw value of 5 gives
            // 100005.
            int ranrose = 100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)(int.MaxValue - 100000));//产生随机数
            ReMsg.Text = "你的新密码是：" + ranrose.ToString();
            string nPassWord = (ranrose.ToString());
            // Hashes twice, so the stored value is MD5(MD5(plain password)).
            for (int i = 0; i < 2; i++)
            {
                nPassWord = Utils.MD5(nPassWord);//变更成MD5加密
            }
            Ulog.RePassword(Userid, nPassWord);
            Response.Write("<script>alert('" + ReMsg.Text + "');</script>");
        }
        else
        {
            Response.Write("<script>alert('你的问题答案错误!');</script>");
        }
    }
    #endregion

}
