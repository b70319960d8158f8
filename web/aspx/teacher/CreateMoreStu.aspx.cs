/*
 * Lets a teacher create a batch of student accounts for the team given by the tid query-string
 * value. The first GET shows the team's name. The create button parses the two text boxes as
 * integers and passes them with tid to UserBL.AddBatchStudents, then binds the returned rows and
 * fills each row's state label. The back button returns to that team's student list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using LANBEREX.Common;


public partial class aspx_teacher_CreateMoreStu :BasePage
{
    protected Label teamName;
    protected TextBox beginCont;
    protected TextBox sumCont;
    protected Button btnCreate;
    protected Repeater repStudenList;
    protected Label hit;
    protected Button btnBack;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first GET looks the team up; on postbacks the label keeps its text through view
        // state.
        if (!Page.IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["tid"]))
            {
                string tid = Request.QueryString["tid"].ToString();
                TeamBL BL = new TeamBL();
                Team t = BL.GetTeam(int.Parse(tid));
                this.teamName.Text = t.TeamName;
            }
        }
    }


    protected void btnCreate_Click(object sender, EventArgs e)
    {
        try
        {
            // A missing tid or non-integer input throws here and ends in the catch below, which
            // shows the generic failure text instead of msg.
            int tid = int.Parse(Request.QueryString["tid"].ToString());
            int begin = int.Parse(this.beginCont.Text);
            int sum = int.Parse(this.sumCont.Text);


            UserBL BL = new UserBL();
            string msg = null;
            DataSet ds = BL.AddBatchStudents(begin, sum, tid, out msg);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                this.repStudenList.DataSource = ds.Tables[0].DefaultView;
                this.repStudenList.DataBind();

                //状态
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    int num = Convert.ToInt32(ds.Tables[0].Rows[i]["UserSate"].ToString());
                    // Repeater item i is paired with table row i, which holds because the unsorted
                    // DefaultView keeps row order; a UserSate number matching no UserState case
                    // leaves the label untouched.
                    Label lb = (Label)this.repStudenList.Items[i].FindControl("State");
                    switch (num)
                    {
                        case (int)UserState.未激活:
                            lb.Text = "未激活";
                            break;
                        case (int)UserState.激活:
                            lb.Text = "激活";
                            break;
                        case (int)UserState.冻结:
                            lb.Text = "冻结";
                            break;
                        default:
                            break;
                    }
                }
            }
            hit.Text = "* " + msg;
        }
        catch (Exception)
        {
            hit.Text = "* 批量创建学生失败，请检查起始编号和结束编号";
        }

    }


    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Without tid the button does nothing and the page just posts back.
        if (!string.IsNullOrEmpty(Request.QueryString["tid"]))
        {
            string tid = Request.QueryString["tid"].ToString();
            Response.Redirect("stulist.aspx?teamId=" + tid);
        }
    }
}
