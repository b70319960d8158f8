/*
 * Shows, and on post-back saves, a data-entry form whose HTML comes from TemplateBL as text, not
 * from server controls. Page_Load first runs a review check when UserID, DataID and tableName are
 * all in the request. That check ends the response if the record is missing or its review type is
 * first-level. A POST carrying hidden_OperateType then goes to SaveData, which redirects to
 * Data_LookFor.aspx on success. Otherwise, on a first load with flag, table, url and year, the
 * form is built for the flag, its placeholders are filled by Page_Init, and the result is written
 * straight to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
/// <summary>
/// 数据录入编辑页面
/// </summary>
public partial class teacher_Data_Edit : BasePage
{
    /// <summary>
    /// table and flag are read by Page_Init, so Page_Load must set them before it calls Page_Init;
    /// role is filled inside Page_Init from the table's type.
    /// </summary>
    string role = string.Empty;
    string table = string.Empty;
    string url = string.Empty;
    string flag = string.Empty;
    string year = string.Empty;
    /// <summary>
    /// Holds the trimmed id request value so Page_Init can put it into the {$dataID$} placeholder
    /// for the review users.
    /// </summary>
    string shenheshujuID = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 判断数据 是否已经审核过
        string ID = Request.Params["UserID"]; //当前审核者
        string DataID = Request.Params["DataID"]; //当记录不为空时 则代表该表已经存在记录 
        string TableName = Server.UrlDecode(Request.Params["tableName"]);
        // The check runs only when all three values are non-empty; if any one is missing, the page
        // goes straight to saving or rendering.
        if (!string.IsNullOrEmpty(ID) && !string.IsNullOrEmpty(DataID) && !string.IsNullOrEmpty(TableName))
        {
            TemplateDA template = new TemplateDA();
            DataSet ds = new SHenhe().getIDBytablname(TableName, DataID);
            // No row for DataID in that table means there is nothing to review, so the response
            // ends with an error text.
            if (ds.Tables[0].Rows.Count > 0)
            {
                string SheHeren = ds.Tables[0].Rows[0]["录入人"].ToString();
                string Shenhestaue = template.getShenHeLeixing(DataID, TableName);
                if (!string.IsNullOrEmpty(Shenhestaue))
                {
                    // Only the first-level review type blocks the page; any other type, or an
                    // empty one, lets it continue.
                    if (Shenhestaue == "一级审核")
                    {
                        Response.Write("该数据已经被审核!");
                        Response.End();
                    }
                }
            }
            else
            {
                Response.Write("审核失败-该表未填写数据!");
                Response.End();
            }
        }
        #endregion
        // After a successful save the redirect has already been issued, so nothing more is
        // rendered; a failed save or a POST without hidden_OperateType falls through.
        if (Request.HttpMethod == "POST" && Request.Form["hidden_OperateType"] != null && SaveData())
            return;

        if (!Page.IsPostBack)//判断页面是否多次加载
        {            
            // All four values are required; if any is missing, the page writes nothing.
            if (Request["flag"] != null && Request["table"] != null && Request["url"] != null && Request["year"] != null)
            {
                FormConfigBL bl = new FormConfigBL();
                this.table = Request["table"].ToString();
                this.url = Request["url"].ToString();
                this.flag = Request["flag"].ToString();
                this.year = Request["year"].ToString();
                FormReturn formReturn = new FormReturn();
                formReturn.flag = this.flag;
                formReturn.table = this.table;
                formReturn.url = this.url;
                // Stored in session so the return target outlives this request.
                Session["FormReturn"] = formReturn;

                string html = string.Empty;
                string id = string.Empty;
                if (Request["id"] != null)
                {
                    id = Request["id"].ToString().Trim();
                    shenheshujuID = id;
                }
                TemplateBL templateBL = new TemplateBL();

                // An unknown flag leaves html empty, and Page_Init then works on an empty string.
                switch (this.flag)
                {
                    case "add":
                        // The logged-in user's SchoolID, trimmed, scopes the template;
                        // Session["user"] must hold a Users object, or the member access throws.
                        html = templateBL.GetHtml(OperateTypeEnum.Add, this.table, id, (Session["user"] as Users).SchoolID.ToString().Trim(), year);
                        break;
                    case "update":
                        html = templateBL.GetHtml(OperateTypeEnum.Edit, this.table, id, (Session["user"] as Users).SchoolID.ToString().Trim(), year);
                        break;
                    case "view": //查阅
                        html = templateBL.GetHtml(OperateTypeEnum.View, this.table, id, (Session["user"] as Users).SchoolID.ToString().Trim(), year);
                        break;
                    default:
                        break;
                }
                html = Page_Init(html);
                this.Response.Write(html);
            }
        }
    }

    /// <summary>
    /// 保存表单回发的数据(flag 为 add 时添加, update 时修改), 成功后回到数据列表; 停止采集时只有指定的用户(IsAppoint)能保存
    /// </summary>
    /// <returns>保存成功为 true; 否则写出提示, 仍显示表单</returns>
    private bool SaveData()
    {
        Users user = this.getUser();
        // Only add and update save; view or any other flag returns false without writing anything.
        if (Request["flag"] != "add" && Request["flag"] != "update")
            return false;
        // When the current info is read-only ("r"), only users marked IsAppoint may still save;
        // others get an alert script and the form is not submitted.
        if (new DA_BaseManagerBL().Get_CurrentInfo().readOnly == "r" && !user.IsAppoint)
        {
            Response.Write("<script>alert('数据被管理员冻结，暂时不能保存数据!');</script>");
            return false;
        }
        if (!SubmitTemplateForm())
            return false;
        // year and table are URL-encoded so that the list opens on page 1 of the same table and
        // year.
        Response.Redirect("Data_LookFor.aspx?year=" + Server.UrlEncode(Request["year"]) + "&table=" + Server.UrlEncode(Request["table"]) + "&pageIndex=1");
        return true;
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    /// <param name="formHtml">表单的HTML代码</param>
    /// <returns>表单HTML代码</returns>
    private string Page_Init(string formHtml)
    {
        string s = string.Empty;
        // tableName is the table's display title, looked up from this.table; it fills both the
        // link and the title placeholder.
        string tableName = new GetEditPermissionDA().getSNbyTableName2(this.table);
        string mobanType = new GetEditPermissionDA().getMoRen(this.table);
        string Template_Link = "<a href=\"#\"  class='asty'> " + tableName + "</a>";
        formHtml = formHtml.Replace("{$Template_Link$}", Template_Link);
        formHtml = formHtml.Replace("{$Template_Tittle$}", tableName);
        Users user = this.getUser();
        formHtml = formHtml.Replace("{$userid$}", user.LoginName.ToString());
        formHtml = formHtml.Replace("{$hiduserid$}", user.UserID.ToString());
        formHtml = formHtml.Replace("{$editflag$}", this.flag);
        // add and view show the current user's college and name; update leaves both placeholders
        // blank.
        if (this.flag == "add" || this.flag == "view")
        {
            formHtml = formHtml.Replace("{$Erjiyuanxi$}", user.ErJiYuanxi);
            formHtml = formHtml.Replace("{$username$}", user.UserName);
        }
        else
        {
            formHtml = formHtml.Replace("{$Erjiyuanxi$}", "");
            formHtml = formHtml.Replace("{$username$}", "");
        }
        // Both review branches replace the same placeholders, and string.Replace leaves none
        // behind. So if a user matches both branches, the first value, 4, stays. Neither branch
        // runs for add.
        if (user.UserType == UserTypeEnum.admin2 && this.flag != "add")//二级用户审核
        {
            formHtml = formHtml.Replace("{$usertype$}", "4");
            formHtml = formHtml.Replace("{$dataID$}", shenheshujuID);
        }
        if (user.LoginName == "sadmin" && this.flag != "add")//三级用户审核
        {
            formHtml = formHtml.Replace("{$usertype$}", "6");
            formHtml = formHtml.Replace("{$dataID$}", shenheshujuID);
        }

        formHtml = formHtml.Replace("{$tableName$}", Server.HtmlEncode(table));

        // The values are attribute-encoded because the URL is placed inside HTML markup.
        formHtml = formHtml.Replace("{$tablehidurl$}", "Data_LookFor.aspx?year=" + HttpUtility.HtmlAttributeEncode(Request.Params["year"]) + "&table=" + HttpUtility.HtmlAttributeEncode(Request["table"].ToString()) + "&pageIndex=1");

        this.role = new GetEditPermissionDA().getTableTypebyTableName(this.table);
        formHtml = formHtml.Replace("{$tableName$}", role);

        s = formHtml;
        return s;
    }
}
