/*
 * Builds the header frame for the logged-in user: a greeting, a navigation menu as raw HTML, and a
 * CSS class chosen by user type. The markup reads these fields, so loadMenu must run before
 * rendering. Without a user the request is redirected to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.Common;
using System.Text;
using LANBEREX.DORTELOR.Entity;

public partial class aspx_teacher_top : BasePage
{
    public string cssClass = "nav1";
    protected string SystemTitle = MyConfig.SystemTitle;
    protected string MenuText = MyConfig.MenuText;
    protected string menuHtml = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            
            if (getUser() != null && getUser().LoginName != null)
            {
                
                this.labUserName.Text = "欢迎您:" + getUser().UserName + "&nbsp;";
                loadMenu();
            }
            else
            {
                Response.Redirect("/login.aspx");
            }
        }
    }
    /// <summary>
    /// The empty override means the base page's login check does nothing here; Page_Load does its
    /// own check and redirect instead.
    /// </summary>
    protected override void checkLogining()
    {
    }

    private void loadMenu()
    {
        if (getUser() != null)
        {
            Users u = getUser();
            StringBuilder sb = new StringBuilder();
            UserTypeEnum t = getUser().UserType;

            

            //系统常用功能
            
            sb.AppendFormat("<li><a href=\"{0}\" target=\"mainFrame\">{1}</a></li>", "Modifyinformation.aspx", "个人信息管理");
            // Every user gets the profile link, and admins also get the teacher-management link,
            // so an admin menu has two items.
            if (u.UserType == UserTypeEnum.Admin)
            {
                sb.AppendFormat("<li><a href=\"{0}\" target=\"mainFrame\">{1}</a></li>", "../../admin/TeacherList.aspx", "教师管理"); 
            }
            
        

            menuHtml = sb.ToString();
            // A user type outside these two cases keeps the field's initial nav1.
            switch (u.UserType)
            { 
                case UserTypeEnum.Admin:
                    cssClass = "nav2";
                    break;
                case UserTypeEnum.Teacher:
                    cssClass = "nav1";
                    break;
            }
        }

    }
}
