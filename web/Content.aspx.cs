/*
 * Shows one bulletin's title, body and time, picked by the ID request value or, when that is
 * missing or not an integer, the newest bulletin. Below it, the page shows a paged list of all
 * bulletins. The detail is loaded only on the first request, while LoadData rebinds the list on
 * every load and on each pager change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.DA;
using System.Data.SqlClient;

public partial class Content : System.Web.UI.Page
{
    /// <summary>
    /// The bulletin time as text. It is filled only on the first load and stays empty on postbacks
    /// or when no bulletin is found.
    /// </summary>
    protected string date = string.Empty;
    #region 实例化类
    TemplateDA T = new TemplateDA();
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {

            string ID = Request.Params["ID"];
            int bulletinId;
            // An ID such as "12x" fails the parse, so the page falls through to the newest
            // bulletin.
            if (!string.IsNullOrEmpty(ID) && int.TryParse(ID, out bulletinId))
            { //系统公告详情页面
                LANBEREX.DORTELOR.Entity.BulletinModel bulletin = new LANBEREX.DORTELOR.DA.BulletinDAL().GetModel(bulletinId);
                lt_content.Text = bulletin.Bulletin;
                lt_title.Text = bulletin.title;
                date = Convert.ToDateTime(bulletin.AddDate).ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                //主页面的详细信息 
                DataSet dss = T.getNewsAndWenjian("Bulletin", "top 1");
                if (dss != null && dss.Tables[0].Rows.Count > 0)
                {
                    date = Convert.ToDateTime(dss.Tables[0].Rows[0]["AddDate"]).ToString("yyyy-MM-dd HH:mm:ss");
                    lt_title.Text = dss.Tables[0].Rows[0]["title"].ToString();
                    lt_content.Text = dss.Tables[0].Rows[0]["Bulletin"].ToString();
                }
            }
           
        }
        LoadData();
    }

    //分页
    protected void AspNetPager1_PageChanged(object sender, EventArgs e)
    {
        LoadData();
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    private void LoadData()
    {
        Int32 count = 0;
        // The paging call fills count by reference with the number of rows matched by the
        // always-true filter " 1=1 ".
        DataSet ds = T.P_GetRecordByPage("Bulletin", "ID", AspNetPager1.PageSize, AspNetPager1.CurrentPageIndex, 1, " 1=1 ",new SqlParameter[]{}, ref count);
        rpNews.DataSource = ds;
        if (count == 0)
        {
            AspNetPager1.Visible = false;
        }
        rpNews.DataBind();
        this.AspNetPager1.RecordCount = count;
    }
}
