/*
 * Lists school bulletins one page at a time and lets users who are not students delete them,
 * either through an AJAX post or a row link button. On the first non-AJAX load, students are
 * redirected away, the current-school setup is checked and the first page is bound. Later pager
 * clicks and deletions rebind the list through loaddata, which also passes the total row count
 * back to the pager.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;
using Wuqi.Webdiyer;
using System.Web.Profile;
//学校公告
public partial class teacher_NesList : BasePage
{
    UserBL user = new UserBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (CommonTent.IsAjaxRequest())
            {
                var cmd = CommonTent.RequestForm("cmd");
                // An AJAX post with cmd=delete removes the bulletin whose ID was posted, unless
                // the signed-in user is a student. It replies with "0", and Response.End stops the
                // rest of the page from running.
                if (cmd == "delete" && !(getUser() != null && getUser().UserType == UserTypeEnum.Student))
                {
                    var id = CommonTent.RequestForm("ID");
                    new BulletinDAL().Delete(int.Parse(id));
                    Response.Write("0");
                    Response.End();
                }
            }
            else
            {

                if (getUser() != null && getUser().UserType == UserTypeEnum.Student)
                {
                    // Response.Redirect ends the response here, so students never reach the
                    // welcome text or the bulletin list.
                    Response.Redirect("Data_Search.aspx");
                }
                setWelCome();
                loaddata();
            }
        }
    }

    private void setWelCome()
    {
        var u = getUser();
        if (u != null)
        {
            StringBuilder strb = new StringBuilder();

            if (u.UserType == UserTypeEnum.Administrator)
            {
                strb.AppendFormat(@"<div class=""contentind""><span>管理员，您好！欢迎您使用" +MyConfig.SystemTitle + "！</span>");

                strb.AppendFormat(@"<span>" + MyConfig.AdminHomePageText + "</span>");

                strb.AppendFormat("</div>");
            }
            else if (u.UserType == UserTypeEnum.Teacher)
            {
                strb.AppendFormat(@"<div class=""contentind""><span>老师，您好！欢迎您使用" + MyConfig.SystemTitle + "！</span>");

                strb.AppendFormat(@"<span>" + MyConfig.TeacherHomePageText + "</span>");
                strb.AppendFormat(@"<p>&nbsp;</p>");

                strb.AppendFormat(@"<span>目前您有：{0}个学生 &nbsp;</span>", user.GetStudentCountByTeacher(getUser().UserID.ToString()));

                strb.AppendFormat("</div>");
            }

            {
                //当前学校
                var curSchoo = new DA_BaseManagerBL().Get_CurrentInfo();
                // If there is no current school record, the user is sent to the school-info
                // maintenance page instead of seeing the list.
                if (curSchoo == null)
                {
                    MessageBox.ShowAndRedirect(this, "请维护学校代码", "/teacher/SchoolInfo_Manager.aspx?type=0");
                }
            }
        }
    }

    protected void loaddata()
    {


        int recordCount;
        var templateDa = new TemplateDA();

        // Requests one page of the Bulletin table keyed by ID, using the pager's page size and
        // current index with an always-true filter. The total row count comes back through
        // recordCount.
        var list = templateDa.P_GetRecordByPage("Bulletin", "ID", AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex,
            1, " 1=1 ", out recordCount);



        Repeater1.DataSource = list;
        Repeater1.DataBind();

        // Setting RecordCount lets the pager work out how many pages to show.
        AspNetPager1.RecordCount = recordCount;
    }
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        loaddata();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        LinkButton lbtn = (LinkButton)sender;
      // CommandArgument holds the bulletin ID, and int.Parse throws if it is not numeric.
      string id= lbtn.CommandArgument;

      new BulletinDAL().Delete(int.Parse(id));

        loaddata();
    }
}
