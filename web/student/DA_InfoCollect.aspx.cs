/*
 * Serves the data-entry form for one table and year, and takes that form back when it is posted. A
 * POST that carries hidden_OperateType goes to SaveData, which stores the data and redirects to
 * the list page. Otherwise, a first request with flag, table, url and year gets HTML built by
 * TemplateBL. Page_Init then fills that HTML's {$...$} placeholders from table metadata, the
 * signed-in user and, if the table asks for it, the user's base record. The request values are
 * kept in fields by Page_Load and read later by Page_Init, so Page_Load must set them first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.Common;

public partial class student_DA_InfoCollect : BasePage
{
    /// <summary>
    /// The query-string fields below are set only on the GET path in Page_Load. On the POST path
    /// they stay empty.
    /// </summary>
    private string role = string.Empty;
    private string table = string.Empty;
    private string url = string.Empty;
    private string flag = string.Empty;
    private string year = string.Empty;
    /// <summary>
    /// Read from the copy query value and passed into Page_Init.
    /// </summary>
    protected string copydata=string.Empty;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The check runs left to right, so SaveData is called only for a POST that carries
        // hidden_OperateType. A false result falls through to the form-building branch.
        if (Request.HttpMethod == "POST" && Request.Form["hidden_OperateType"] != null && SaveData())
            return;
        // All four query values must be present. If any is missing, nothing is written and the
        // page renders its own markup.
        if (!IsPostBack && Request["flag"] != null && Request["table"] != null && Request["url"] != null && Request["year"] != null)
        {
            LANBEREX.DORTELOR.BL.FormConfigBL bl = new LANBEREX.DORTELOR.BL.FormConfigBL();
            table = Request["table"].ToString();
            url = Request["url"].ToString();
            flag = Request["flag"].ToString();
            year = Request["year"].ToString();
            copydata = Request["copy"];
            LANBEREX.DORTELOR.Entity.FormReturn ret = new LANBEREX.DORTELOR.Entity.FormReturn();
            ret.flag = flag;
            ret.js = "";
            ret.table = table;
            ret.url = url;
            // The flag, table and url are kept in session as a FormReturn with an empty js, so
            // later requests in this session can read them.
            Session["FormReturn"] = ret;
            string node = string.Empty;
            string keyvalue = string.Empty;
            // A missing id leaves keyvalue empty, which is what an add request sends.
            if (Request["id"] != null)
            {
                keyvalue = Request["id"].ToString().Trim();
            }
            LANBEREX.DORTELOR.BL.TemplateBL tplbl = new LANBEREX.DORTELOR.BL.TemplateBL();
            // Each case needs a Users object in Session["user"] for its SchoolID. A flag other
            // than add, view or update leaves node empty, and Page_Init then has nothing to fill.
            switch (flag)
            {
                case "add":
                    node = tplbl.GetHtml(OperateTypeEnum.Add, table, keyvalue, (Session["user"] as Users).SchoolID.ToString().Trim(),year);
                    break;
                case "view":
                    node = tplbl.GetHtml(OperateTypeEnum.View, table, keyvalue, (Session["user"] as Users).SchoolID.ToString().Trim(), year);
                    break;
                case "update":
                    node = tplbl.GetHtml(OperateTypeEnum.Edit, table, keyvalue, (Session["user"] as Users).SchoolID.ToString().Trim(), year);
                    break;
                default:
                    break;
            }
            // Page_Init reads the table, flag and year fields set above, so it must run after
            // them.
            node = Page_Init(node, copydata);
            Response.Write(node);
        }
    }

    /// <summary>
    /// 保存 Template/TemplateForm.html 表单回发到本页的数据(flag 为 add 时添加, update 时修改), 成功后回到列表页;
    /// 停止采集时不保存, 如列表页的导入、删除
    /// </summary>
    /// <returns>保存成功为 true; 否则写出提示, 仍显示表单</returns>
    private bool SaveData()
    {
        // Only add and update posts are saved. Any other flag returns false without writing
        // anything.
        if (Request["flag"] != "add" && Request["flag"] != "update")
            return false;
        // When the current info is marked "r" (read-only), the alert is written and nothing is
        // saved.
        if (new DA_BaseManagerBL().Get_CurrentInfo().readOnly == "r")
        {
            Response.Write("<script>alert('数据被管理员冻结，暂时不能保存数据!');</script>");
            return false;
        }
        if (!SubmitTemplateForm())
            return false;
        string target = Request["url"];
        if (string.IsNullOrEmpty(target) || !Uri.IsWellFormedUriString(target, UriKind.Relative) || target.StartsWith("//") || target.StartsWith("/\\") || target.StartsWith("\\"))
            target = "datalist.aspx";
        // Example: target datalist.aspx, year 2020 and table T1 give
        // datalist.aspx?year=2020&table=T1.
        Response.Redirect(target + "?year=" + Server.UrlEncode(Request["year"]) + "&table=" + Server.UrlEncode(Request["table"]));
        return true;
    }

    /// <summary>
    /// Returns an empty string when the table has no metadata row, so Page_Load writes nothing.
    /// Otherwise it returns formHtml with the placeholders replaced.
    /// </summary>
    private string Page_Init(string formHtml,string coypdata="")
    {
        string node=string.Empty;
        GetEditPermissionDA permissiondal = new GetEditPermissionDA();
        DataTable dt = permissiondal.getAllinfoTableName(table);
        if (dt.Rows.Count > 0)
        {           
            // Example: 编号 A1 and name Staff give the title "A1 Staff".
            string tableTitle = dt.Rows[0]["编号"].ToString() + " " + dt.Rows[0]["软件显示表单名称"].ToString();
            // For year 2020 and table T1, this builds a breadcrumb whose first link points to
            // datalist.aspx?year=2020&table=T1 with the text [2020年]数据填报. The year is URL-encoded
            // in the link and HTML-encoded in its text.
            string DataReported_Link = "<a href=\"datalist.aspx?year=" + Server.UrlEncode(year) + "&table=" + Server.UrlEncode(table) + "\" class='asty'>["+Server.HtmlEncode(Request.Params["year"])+"年]数据填报</a>&gt;&gt;<a href=\"#\"  class='asty'> " + tableTitle.ToString() + "</a>";
            formHtml = formHtml.Replace("{$Template_Link$}", DataReported_Link);
            formHtml = formHtml.Replace("{$Template_Tittle$}", tableTitle);
            Users user = getUser();
            formHtml = formHtml.Replace("{$userid$}", user.LoginName.ToString());//单位代码
            formHtml = formHtml.Replace("{$hiduserid$}", user.UserID.ToString());//单位id
            formHtml = formHtml.Replace("{$editflag$}", flag);

            // On add and view, the form shows the user's ErJiYuanxi and UserName. On update, these
            // placeholders are cleared.
            if (flag == "add" || flag == "view")
            {
                formHtml = formHtml.Replace("{$Erjiyuanxi$}", user.ErJiYuanxi);
                formHtml = formHtml.Replace("{$username$}", user.UserName);
            }
            else
            {
                formHtml = formHtml.Replace("{$Erjiyuanxi$}", "");
                formHtml = formHtml.Replace("{$username$}", "");
            }
            formHtml = formHtml.Replace("{$tableName$}", Server.HtmlEncode(table));
            // The return URL is built from the current request's year and table.
            formHtml = formHtml.Replace("{$tablehidurl$}", "datalist.aspx?year=" + Server.UrlEncode(Request.Params["year"]) + "&table=" + Server.UrlEncode(Request["table"].ToString()));
            
            
            //在页面加载时，设置表类型
            string TableType = dt.Rows[0]["表单类型"].ToString();
            formHtml = formHtml.Replace("{$tableName$}", TableType);
            string isLoadBaseInfo = dt.Rows[0]["读取基本数据"].ToString();
            // Base-info placeholders are replaced only when 读取基本数据 is "1". Otherwise they stay in
            // the HTML as written, and {$getBaseInfo$} is not set.
            if (isLoadBaseInfo == "1")
            {          
            usermanagerinfo dalinfo = new usermanagerinfo();
            // The record is looked up by the user's trimmed LoginName and UserName, and only the
            // first row is used.
            DataSet ds = dalinfo.getlistbyJGHandXM(user.LoginName.Trim(), user.UserName.Trim());
            if (ds.Tables[0].Rows.Count > 0&&ds!=null)
            {
                formHtml = formHtml.Replace("{$性别$}", ds.Tables[0].Rows[0]["性别"].ToString()); ;
                formHtml = formHtml.Replace("{$出生年月$}", ds.Tables[0].Rows[0]["出生年月"].ToString());
                formHtml = formHtml.Replace("{$民族$}", ds.Tables[0].Rows[0]["民族"].ToString());
                formHtml = formHtml.Replace("{$学历$}", ds.Tables[0].Rows[0]["学历"].ToString());
                formHtml = formHtml.Replace("{$学位$}", ds.Tables[0].Rows[0]["学位"].ToString());
                formHtml = formHtml.Replace("{$专业技术职务等级$}", ds.Tables[0].Rows[0]["专业技术职务等级"].ToString());
                formHtml = formHtml.Replace("{$专业技术职务名称$}", ds.Tables[0].Rows[0]["专业技术职务名称"].ToString());
                formHtml = formHtml.Replace("{$行政所属专业代码主要$}", ds.Tables[0].Rows[0]["行政所属专业代码主要"].ToString());
                formHtml = formHtml.Replace("{$行政所属专业名称主要$}", ds.Tables[0].Rows[0]["行政所属专业名称主要"].ToString());
                formHtml = formHtml.Replace("{$行政所属专业代码次要$}", ds.Tables[0].Rows[0]["行政所属专业代码次要"].ToString());
                formHtml = formHtml.Replace("{$行政所属专业名称次要$}", ds.Tables[0].Rows[0]["行政所属专业名称次要"].ToString());
                formHtml = formHtml.Replace("{$行政所属专业代码其他$}", ds.Tables[0].Rows[0]["行政所属专业代码其他"].ToString());
                formHtml = formHtml.Replace("{$行政所属专业名称其他$}", ds.Tables[0].Rows[0]["行政所属专业名称其他"].ToString());
            }
            else
            {
               
                // With no matching record, every base-info placeholder is blanked so no {$...$}
                // text reaches the page.
                formHtml = formHtml.Replace("{$性别$}", "");
                formHtml = formHtml.Replace("{$出生年月$}", "");
                formHtml = formHtml.Replace("{$民族$}", "");
                formHtml = formHtml.Replace("{$学历$}", "");
                formHtml = formHtml.Replace("{$学位$}", "");
                formHtml = formHtml.Replace("{$专业技术职务等级$}", "");
                formHtml = formHtml.Replace("{$专业技术职务名称$}", "");
                formHtml = formHtml.Replace("{$行政所属专业代码主要$}","");
                formHtml = formHtml.Replace("{$行政所属专业名称主要$}", "");
                formHtml = formHtml.Replace("{$行政所属专业代码次要$}", "");
                formHtml = formHtml.Replace("{$行政所属专业名称次要$}", "");
                formHtml = formHtml.Replace("{$行政所属专业代码其他$}", "");
                formHtml = formHtml.Replace("{$行政所属专业名称其他$}","");
            }
            formHtml = formHtml.Replace("{$getBaseInfo$}", "1"); 
            }
            node = formHtml;
        }
        return node;
    }
}
