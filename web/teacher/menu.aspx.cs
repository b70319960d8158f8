/*
 * Acts as a menu entry point chosen by the t query parameter. On first load, getManuData does work
 * only when MyConfig.SystemID is DA. Types 1, 2 and 4 to 8 redirect to other pages. Type 3 checks
 * which base tables hold data and passes the results to the browser as a script object named num.
 * For every type except 3, the returned list goes through makeMenu, which turns each entry into a
 * link through Get_MenuLink. Each first load also copies the blank Excel templates over the
 * working copies.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using LANBEREX.Common;
using System.Text;
using System.IO;
using LANBEREX.DORTELOR.DA;


public partial class aspx_teacher_menu : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The hidden field is set only when flag is exactly "newWindow".
            if (!string.IsNullOrEmpty(Request.Params["flag"]) && Request.Params["flag"] == "newWindow")
            {
                isNewWindow.Value = Request.Params["flag"].ToString();
            }

            string SystemName = Utils.getConfigValue("systemType");

            string MenuType = JLRequest.GetQueryString("t");
            List<string> menuCollect = getManuData(SystemName, MenuType);
            if (MenuType != "3") //DA翻开标识手册不需要提示
            {
                makeMenu(menuCollect);
            }


            // Each copy overwrites a working template with its blank version from EmptyExcel, so
            // the templates are reset on every first load. All the copies share one try, so the
            // first failed copy skips the ones after it, and the empty catch swallows the error.
            try
            {
                System.IO.File.Copy(Server.MapPath("../Template/EmptyExcel/采集人员信息批量维护.xls"), Server.MapPath("../Template/采集人员信息批量维护.xls"),true);
                System.IO.File.Copy(Server.MapPath("../Template/EmptyExcel/审核人员信息批量维护.xls"), Server.MapPath("../Template/审核人员信息批量维护.xls"),true);
                System.IO.File.Copy(Server.MapPath("../Template/EmptyExcel/学生信息批量维护.xls"), Server.MapPath("../Template/学生信息批量维护.xls"),true);
                System.IO.File.Copy(Server.MapPath("../Template/EmptyExcel/基地信息批量维护.xls"), Server.MapPath("../Template/基地信息批量维护.xls"),true);
                System.IO.File.Copy(Server.MapPath("../Template/EmptyExcel/专业方向批量维护.xls"), Server.MapPath("../Template/专业方向批量维护.xls"),true);
                System.IO.File.Copy(Server.MapPath("../Template/EmptyExcel/专业信息批量维护.xls"), Server.MapPath("../Template/专业信息批量维护.xls"),true);
                System.IO.File.Copy(Server.MapPath("../Template/EmptyExcel/学生信息批量维护.xls"), Server.MapPath("../Template/学生信息批量维护.xls"),true);
            }
            catch 
            {
            }

        }

    }

    /// <summary>
    /// 获取批量数据导出页面
    /// </summary>
    /// <param name="SystemName">学校代码</param>
    /// <param name="MenuType">菜单类型</param>
    /// <returns>菜单地址和菜单名称</returns>
    private List<string> getManuData(string SystemName, string MenuType)
    {

        List<string> menuCollect = new List<string>();
        string SystemID = MyConfig.SystemID;
        switch (SystemID)
        {
            case "DA":
                // For the redirect types, Response.Redirect(url) ends the current response, so
                // control does not return to Page_Load. An unknown type does nothing.
                switch (MenuType)
                {
                    case "1"://导入
                        Response.Redirect("../ImportExcel.aspx");
                        break;

                    case "2":
                        Response.Redirect("../ExportExcel.aspx");
                        break;

                    case "3": // 提示工具
                        // Each flag reports whether TemplateDA.ExistDataByTableName finds data in
                        // one table under an optional extra condition.
                        bool school = loadData("当前学校", "");
                        bool role = loadData("DA_Authority", "");
                        bool part = loadData("部门代码", "");
                        bool partCode = loadData("部门代码", "");
                        // Users are split by AuditLevel. The first flag takes level '0', and the
                        // second takes any other level or none. Both leave out the three listed
                        // login names.
                        bool userinfo = loadData("[User]", " and LoginName NOT IN('admin','sadmin','radmin') and AuditLevel='0'");
                        bool userShenhe = loadData("[User]", " and LoginName NOT IN('admin','sadmin','radmin') and (AuditLevel!='0' or AuditLevel is NULL )");
                        bool baseInfo = loadData("DA_BaseCode", "");
                        bool disinfo = loadData("DA_DisciplineInfo", "");
                        bool disCodeInfo = loadData("DA_DisciplineAspect", "");
                        bool lessInfo = loadData("DA_LessionInfo", "");
                        bool classInfo = loadData("班级代码","");
                        // The booleans are joined into the script as text, so the browser sees
                        // values like num.school == "True" or "False" in .NET spelling, not JSON
                        // booleans.
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "",
                                                          "var num="
                                                          + "{\"school\":\""
                                                          + school
                                                          + "\",\"role\":\""
                                                          + role
                                                          + "\",\"part\":\""
                                                          + part
                                                          + "\",\"partCode\":\""
                                                          + partCode
                                                          + "\",\"userinfo\":\""
                                                          + userinfo
                                                          + "\",\"baseInfo\":\""
                                                          + baseInfo
                                                          + "\",\"disinfo\":\""
                                                          + disinfo
                                                          + "\",\"disCodeInfo\":\""
                                                          + disCodeInfo
                                                          + "\",\"lessInfo\":\""
                                                          + lessInfo
                                                          +"\",\"classInfo\":\""
                                                          + classInfo
                                                          +"\",\"userShenhe\":\""
                                                          + userShenhe
                                                          + "\"}", true);
                        break;
                    case "4":
                        Response.Redirect("SchoolInfo_Manager.aspx");
                        break;
                    case "5":
                        Response.Redirect("Data_Search.aspx");
                        break;
                    case "6":
                        Response.Redirect("AdmeasurePurview.aspx");
                        break;
                    case "7":
                        Response.Redirect("QueryPopedom.aspx");
                        break;
                    case "8":
                        Response.Redirect("tianbaochaxun.aspx");
                        break;
                }

                break;
            default:
                break;
        }

        


        return menuCollect;
    }

    /// <summary>
    /// 拼接菜单字符串
    /// </summary>
    /// <param name="menuCollect">菜单名称</param>
    private void makeMenu(List<string> menuCollect)
    {
        StringBuilder sbMenu = new StringBuilder();
        string menu = string.Empty;
        for (int i = 0; i < menuCollect.Count; i++)
        {
            menu = menuCollect[i].ToString();

            // Each entry must have the form text|name. An entry without '|' makes menuItem[1]
            // throw IndexOutOfRangeException.
            string[] menuItem = menu.Split('|');
            string menuText = menuItem[0];
            string menuName = menuItem[1];
            // The second part is matched as the menu name and the first part becomes the link
            // base. For example, X|⒈学校代码维护 gives the link X?type=0 with the name as the anchor
            // text.
            string menuLink = Get_MenuLink(menuName, menuText);
            sbMenu.AppendFormat(" <a href=\"{0}\" class=\"flow-btns_none\">{1}</a>", menuLink, menuName);
        }
    }

    /// <summary>
    /// 获取菜单链接地址
    /// </summary>
    /// <param name="strText">菜单名称</param>
    /// <param name="strLink">菜单地址</param>
    /// <returns>菜单链接地址</returns>
    private string Get_MenuLink(string strText, string strLink)
    {
        // Maps a known menu name to its link base plus a type value, and several names share one
        // value. For example, ⒌人员信息维护 and 人员信息批量维护 both give type=4. ⒉角色权限维护 gets the bare link,
        // and an unknown name returns an empty string, which becomes an empty href.
        string strReturn = string.Empty;
        switch (strText)
        {
            case "⒈学校代码维护":
                strReturn = strLink + "?type=0";
                break;
            case "⒍专业信息维护":
                strReturn = strLink + "?type=1";
                break;
            case "专业代码批量维护":
                strReturn = strLink + "?type=1";
                break;
            case "⒐专业方向维护":
                strReturn = strLink + "?type=2";
                break;
            case "⒏课程代码维护":
                strReturn = strLink + "?type=3";
                break;
            case "课程代码批量维护":
                strReturn = strLink + "?type=3";
                break;
            case "⒌人员信息维护":
                strReturn = strLink + "?type=4";
                break;
            case "人员信息批量维护":
                strReturn = strLink + "?type=4";
                break;
            case "⒎学生信息维护":
                strReturn = strLink + "?type=5";
                break;

            case "班级代码批量维护":
                strReturn = strLink + "?type=5";
                break;
            case "⒋部门信息维护":
                strReturn = strLink + "?type=6";
                break;
            case "部门代码批量维护":
                strReturn = strLink + "?type=6";
                break;
            case "角色权限批量维护":
                strReturn = strLink + "?type=6";
                break;
            case "⒉角色权限维护":
                strReturn = strLink;
                break;
            case "⒑基地信息维护":
                strReturn = strLink + "?type=7";
                break;
            case "基地编号批量维护":
                strReturn = strLink + "?type=7";
                break;
            case "⒊二级院系":
                strReturn = strLink + "?type=8";
                break;

            default:
                break;
        }
        return strReturn;
    }

    /// <summary>
    /// Returns whether TemplateDA reports any row in the named table that matches the extra
    /// condition.
    /// </summary>
    private bool loadData(string tableName, string strWhere)
    {
        bool hasData = new TemplateDA().ExistDataByTableName(tableName,strWhere);
        return hasData;
    }

}
