/*
 * Drives the login page. On first load it binds the latest bulletins and shared files, reads
 * sjkbbh and webversion from the version row, and starts a background task that runs a stored
 * procedure for dropdown data checks. On login it checks that both fields are filled and passes
 * the password through Utils.MD5 twice. It verifies the result with UserBL.VerifyPassword, which
 * also returns a user type, and loads the user by login name. It then stores the user in
 * Session["user"] with SchoolID from Get_SchoolID and redirects by type. Messages go through
 * alert, which registers a startup script.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.Common;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;

public partial class login : System.Web.UI.Page
{
    protected string PageTitle = "";
    protected string sjkbbh = string.Empty;
    protected string webversion = string.Empty;//网站版本
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, postbacks included, unlike the bindings below.
        PageTitle = MyConfig.SystemTitle;
        TemplateDA templateda = new TemplateDA();
        if (!IsPostBack)
        {
            try
            {
                #region 重新生成数据绑定内容
                //重新生成最新的公告
                DataSet ds = templateda.getNewsAndWenjian("Bulletin", "top 8");
                // A repeater is bound only when rows come back, so an empty result leaves it with
                // nothing to show.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    rpNews.DataSource = ds;
                    rpNews.DataBind();
                }

                //重新生成最新的文件
                DataSet ds1 = templateda.getNewsAndWenjian("ShareFiles", "top 6");
                if (ds1 != null && ds1.Tables[0].Rows.Count > 0)
                {
                    rpWenjian.DataSource = ds1;
                    rpWenjian.DataBind();
                }
                #endregion
                #region 版本信息及数据校验

                DataSet ds_version = templateda.getversion();
                if (ds_version.Tables[0].Rows.Count > 0 && ds_version != null)
                {
                    // Only the first row is read; with no rows both fields keep their empty
                    // defaults.
                    sjkbbh = ds_version.Tables[0].Rows[0]["version"].ToString();
                    webversion = ds_version.Tables[0].Rows[0]["webversion"].ToString();
                }

                //开始一个线程 对所有下拉列表数据进行校验
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // The page neither waits for nor observes this task, so its errors never reach
                    // the catch below, and it may still run after the response is sent.
                    templateda.getErrorSource("exec [Proc_所有下拉列表数据校验]");
                });

                #endregion
            }
            catch (Exception)
            {
                // Any failure in binding or version reading, such as a connection that cannot be
                // opened, lands here with one generic message.
                MessageBox.Show(this, "请检查数据库连接是否连接正确");
            }
        }
    }
    private bool checkInfo()
    {
        // Trim is used only for this check and for the user name; the password is later processed
        // untrimmed, so its leading and trailing spaces count.
        if (string.IsNullOrEmpty(txtUsername.Text.Trim()) || string.IsNullOrEmpty(txtPassword.Text.Trim()))
        {
            alert("请输入用户名或密码!");
            return false;
        }
        return true;
    }
    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="msg">提示内容</param>
    private void alert(string msg)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("window.alert('{0}');", msg);
        // The fixed key "alert" with the page type means only the first alert registered in a
        // request produces a script.
        Page.ClientScript.RegisterStartupScript(this.GetType(), "alert", sb.ToString(), true);
    }

    protected void imgbtnLogin_Click(object sender, EventArgs e)
    {
        if (checkInfo())
        {
            string schoolid = string.Empty;//学校编码
            string name = txtUsername.Text.Trim();
            string pwd = txtPassword.Text;
            for (int i = 0; i < 2; i++)
            {
                // Two rounds: the typed text goes through Utils.MD5, then that result goes through
                // it again, and VerifyPassword receives the second result.
                pwd = Utils.MD5(pwd);
            }
            DA_BaseManagerBL managerbll = new DA_BaseManagerBL();
            UserBL bll = new UserBL();
            //1、校验用户名密码是否一致
            string type = string.Empty;// 返回的用户类型
            var result = bll.VerifyPassword(name, pwd, out type);
            if (result.Success)
            {//2、验证用户信息是否存在
                LANBEREX.DORTELOR.Entity.Users user = new LANBEREX.DORTELOR.Entity.Users();
                user = bll.GetByLoginName(name);
                if (user != null)
                {
                    //缓存客户端屏幕分辨率信息
                    Session["Resolution"] = txtResolution.Value;
                    // Fetched for every user type, but only the student branch rejects an empty
                    // value.
                    schoolid = managerbll.Get_SchoolID();
                    // type comes back from VerifyPassword as a string. "1", "2", "4" and "年级组长" go
                    // to the teacher area and "3" to the student area. "普通老师" and any other value
                    // match no redirect, leaving the user on this page with nothing in
                    // Session["user"].
                    switch (type)
                    {
                        case "1"://[User].UserType 1 管理员
                            {//学校管理员
                                user.SchoolID = schoolid;
                                Session["user"] = user;
                                // Response.Redirect with one argument ends the response, so the
                                // break after it is not reached.
                                Response.Redirect("/teacher/index.aspx");
                            }
                            break;
                        case "普通老师":
                            break;
                        case "3"://3 学生
                            {//学生
                                if (string.IsNullOrEmpty(schoolid))
                                {
                                    // Students alone require a school id; without one, login stops
                                    // before the session is set.
                                    alert("学校代码信息不全，请联系管理员!");
                                    return;
                                }
                                else
                                {
                                    user.SchoolID = schoolid;
                                }
                                Session["user"] = user;
                                Response.Redirect("/student/index.aspx");
                            }
                            break;
                        case "2"://2 超级管理员
                            {//学校领导
                                user.SchoolID = schoolid;
                                Session["user"] = user;
                                Response.Redirect("/teacher/index.aspx");
                            }
                            break;
                        case "年级组长":
                            {//年级组长
                                user.SchoolID = schoolid;
                                Session["user"] = user;
                                Response.Redirect("/teacher/index.aspx");
                            }
                            break;
                        case "4"://4 教师
                            {//教研员
                                user.SchoolID = schoolid;
                                Session["user"] = user;
                                Response.Redirect("/teacher/index.aspx");
                            }
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // The password matched, but no user record exists for this login name.
                    alert("登录失败,帐户信息不存在!");
                    return;
                }
            }
            else
            {
                // Shows whatever message VerifyPassword returned for the failed check.
                alert(result.Message);
                return;
            }
        }
    }
}
