/*
 * Lists the students of the class given by the teamId query value, paged by the configured
 * pageSize. A teacher can toggle a student's state, delete one or many students, or go to bulk
 * creation. litCurrPage holds the 1-based page across postbacks. Every action that changes the
 * list calls LoadInfo again, which re-queries the class and rebinds one page. Each row's
 * lblEditStata link is bound with the state code and relabelled during item binding with the
 * action it will perform.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.Entity;
using System.Data;
using LANBEREX.DORTELOR.BL;

public partial class aspx_teacher_stulist : BasePage
{
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The class name and the list load only on the first request; the handlers reload the list
        // themselves.
        if (!this.IsPostBack)
        {
            LoadClassInfo();
            LoadInfo();
        }
    }
    /// <summary>
    /// 加载班级信息
    /// </summary>
    private void LoadClassInfo()
    {
        // A missing teamId becomes -1 and the name lookup is skipped; a non-numeric teamId makes
        // int.Parse throw.
        int teamId = Request.QueryString["teamId"] != null ? int.Parse(Request.QueryString["teamId"].ToString()) : -1;
        string StudentCont = Request.QueryString["StudentCont"] != null ? Request.QueryString["StudentCont"] : string.Empty;

        if (teamId != -1)
        {
            TeamBL Tbll = new TeamBL();
            Team Ts = Tbll.GetTeam(teamId);
            teamName.Text = Ts.TeamName;
        }
    }
    /// <summary>
    /// 加载学生列表
    /// </summary>
    private void LoadInfo()
    {
        // When teamId is absent it is still passed to GetStudentByTeam, as the string "-1".
        int teamId = Request.QueryString["teamId"] != null ? int.Parse(Request.QueryString["teamId"].ToString()) : -1;
        DataSet ds = new DataSet();
        UserBL ubll = new UserBL();
        ds = ubll.GetStudentByTeam(teamId.ToString());
        // The first cell of the second table fills teamCont, so the DataSet must hold at least two
        // tables and the second must have a row.
        teamCont.Text = ds.Tables[1].Rows[0][0].ToString();
        int pageSize = int.Parse(LANBEREX.Common.Utils.getConfigValue("pageSize"));
        // Example: 23 students with pageSize 10 give three pages. litCurrPage "3" becomes index 2,
        // which equals PageCount - 1, so next and last are disabled.
        int pageNum = Convert.ToInt32(litCurrPage.Text) - 1;
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            PagedDataSource objPds = new PagedDataSource();          // 创建PagedDataSource对象 ;
            objPds.DataSource = ds.Tables[0].DefaultView;            // 数据集
            objPds.AllowPaging = true;                            //允许分页;
            objPds.PageSize = pageSize;                             //每页面显示记录数;
            objPds.CurrentPageIndex = pageNum;
            btnPerPage.Enabled = true;
            btnNextPage.Enabled = true;
            btnFirstPage.Enabled = true;
            btnLastPage.Enabled = true;
            endPage.Text = objPds.PageCount + "";
            if (pageNum == 0)
            {
                btnFirstPage.Enabled = false;
                btnPerPage.Enabled = false;
            }
            if (pageNum == objPds.PageCount - 1)
            {
                btnNextPage.Enabled = false;
                btnLastPage.Enabled = false;
            }
            repStudenList.DataSource = objPds;
            repStudenList.DataBind();
        }
        else
        {
            // With no students every pager link is disabled, including the jump button.
            btnPerPage.Enabled = false;
            btnNextPage.Enabled = false;
            btnFirstPage.Enabled = false;
            btnLastPage.Enabled = false;
            btnGoPage.Enabled = false;
        }
    }
    /// <summary>
    /// 下一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnNextPage_Click(object sender, EventArgs e)
    {
        // Next and previous depend on the links' enabled state to keep the page within range.
        litCurrPage.Text = (int.Parse(litCurrPage.Text) + 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        LoadInfo();
    }
    /// <summary>
    /// 上一页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPerPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = (int.Parse(litCurrPage.Text) - 1).ToString();
        txtCurrPage.Value = litCurrPage.Text;
        LoadInfo();
    }
    /// <summary>
    /// 首页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnFirstPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = "1";
        txtCurrPage.Value = litCurrPage.Text;
        LoadInfo();
    }

    /// <summary>
    /// 末页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLastPage_Click(object sender, EventArgs e)
    {
        litCurrPage.Text = endPage.Text;
        txtCurrPage.Value = litCurrPage.Text;
        LoadInfo();
    }
    /// <summary>
    /// 跳转至指定页数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnGoPage_Click(object sender, EventArgs e)
    {
        int page;
        int lastPage;
        int.TryParse(endPage.Text, out lastPage);
        // Only a whole number from 1 up to the page count in endPage is accepted; otherwise the
        // current page stays and the box is reset to it. For example, entering 9 with 3 pages
        // redisplays the current page.
        if (int.TryParse(txtCurrPage.Value.Trim(), out page) && page >= 1 && page <= lastPage)
        {
            litCurrPage.Text = page.ToString();
        }
        txtCurrPage.Value = litCurrPage.Text;
        LoadInfo();
    }

    /// <summary>
    /// Maps the state codes "1", "2" and "3" to display labels; any other value gives an empty
    /// string.
    /// </summary>
    protected string GetUserStata(string sid)
    {
        string stata = string.Empty;
        switch (sid)
        {
            //State = 1,未激活,2激活,3冻结
            case "1":
                stata = "未激活";
                break;
            case "2":
                stata = "已激活";
                break;
            case "3":
                stata = "冻结"; ;
                break;
        }

        return stata;
    }
    protected void repStudenList_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            // The link arrives holding the state code and is relabelled with the action it
            // performs: codes 1 and 3 show 激活, code 2 shows 冻结, and other codes keep the raw text.
            LinkButton state = (LinkButton)e.Item.FindControl("lblEditStata");
            switch (state.Text.Trim())
            {
                //State = 1,未激活,2激活,3冻结
                case "1":
                    state.Text = "激活";
                    break;
                case "2":
                    state.Text = "冻结";
                    break;
                case "3":
                    state.Text = "激活"; ;
                    break;
            }
        }
    }
    /// <summary>
    /// 学生操作   激活  冻结
    /// </summary>
    /// <param name="source"></param>
    /// <param name="e"></param>
    protected void repStudenList_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        // ChanageStata is matched case-sensitively, while del is compared in lower case;
        // CommandArgument must be the numeric student ID.
        if (e.CommandName == "ChanageStata")
        {
            int stuId = int.Parse(e.CommandArgument.ToString());
            Result rt = new Result();
            UserBL ubll = new UserBL();
            // UpdataStata takes only the ID, so the business layer decides the new state, not the
            // label shown.
            rt = ubll.UpdataStata(stuId);
            if (rt.Success)
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "success", "alert('修改成功!!!')", true);
                LoadInfo();
            }
            else
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "success", "alert('修改失败,\"" + rt.Message + "\"')", true);
            }
        }
        if (e.CommandName.ToLower() == "del")
        {
            int stuId = int.Parse(e.CommandArgument.ToString());
            Result rt = new Result();
            UserBL ubll = new UserBL();
            rt = ubll.DelUser(stuId);
            if (rt.Success)
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "success", "alert('删除成功!!!')", true);
                LoadInfo();
            }
            else
            {
                ScriptManager.RegisterStartupScript(Page, GetType(), "success", "alert('删除失败,\"" + rt.Message + "\"')", true);
            }
        }
    }
    /// <summary>
    /// 学生批量删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDels_Click(object sender, EventArgs e)
    {
        UserBL ubll = new UserBL();
        Result rt = new Result();
        // txtDel carries the selected IDs as the client filled them in, and they are passed
        // unchanged to DelUsers.
        string ids = txtDel.Value.Trim();
        rt = ubll.DelUsers(ids);
        if (rt.Success)
        {
            ScriptManager.RegisterStartupScript(Page, GetType(), "success", "alert('删除成功!!!')", true);
            // After a bulk delete the list returns to page 1, because the old page may no longer
            // exist.
            litCurrPage.Text = "1";
            txtCurrPage.Value = "1";
            LoadInfo();
        }
        else
        {
            ScriptManager.RegisterStartupScript(Page, GetType(), "success", "alert('删除失败,\"" + rt.Message + "\"')", true);
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Without a teamId the link carries tid=-1.
        int teamId = Request.QueryString["teamId"] != null ? int.Parse(Request.QueryString["teamId"].ToString()) : -1;

        Response.Redirect("CreateMoreStu.aspx?tid=" + teamId.ToString() + "");
    }
}
