/*
 * Base class for the site's pages. On init it reads the system ID and picks the skin path from the
 * session user's type. It then checks sign-in: anonymous visitors are sent to the pre-login page,
 * and a student gets the class group they have entered. The helpers all read the session user
 * under the key "user": they register alert scripts, save posted template forms, check delete
 * requests and vet ORDER BY text.
 */
using System;
using System.Linq;
using System.Web;
using LANBEREX.DORTELOR.Entity;
using System.Text;
using LANBEREX.Common;
using LANBEREX.DORTELOR.BL;
using System.Web.UI;
using System.Web.Security;

public class BasePage : System.Web.UI.Page
{
    public CourseGroup Group;
    /// <summary>
    /// skinPath and commPath stay empty until OnInit calls getSkinPath.
    /// </summary>
    public string skinPath = "";
    public string commPath = "";
    public string SystemName = "";
    public string testName = "测试";

    public BasePage()
    {
        if (!this.Page.IsCallback)
        {
            Title = LANBEREX.DORTELOR.Entity.MyConfig.SystemTitle;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        SystemName = LANBEREX.DORTELOR.Entity.MyConfig.SystemID;
        // With system ID INS, exercises are called 习题 instead of the default 测试.
        if (SystemName == "INS")
        { 
             testName = "习题";
        }
        // getSkinPath also sets commPath as a side effect. It runs before checkLogining, so a
        // request that GoLogin ends still has its paths set.
        skinPath = getSkinPath();
        checkLogining();
    }
    
    /// <summary>
    /// 获取学生进入的班级
    /// </summary>
    protected void GetCrouseGroup()//student
    {
        // Group stays null when the student has entered no class. With no session user it falls
        // back to checkLogining, whose GoLogin ends the response.
        Users user = getUser();
        if (user != null)
        {
            CourseGroupBL bll = new CourseGroupBL();
            Group = bll.GetGroupInClass(user.UserID);
        }
        else
            checkLogining();
    }
    /// <summary>
    /// 检查是否进入班级
    /// (!!!!! 注意控制循环！）
    /// </summary>
    protected void CheckInClass()
    {
        
        // checkLogining may already have filled Group during OnInit. At most one more lookup is
        // made here before the page alerts and calls the top window's notInClass.
        if (Group == null)
        {
            GetCrouseGroup();
        }
        if (Group == null)
        {
            Page.ClientScript.RegisterStartupScript(Page.GetType(), "ss", "<script type=\"text/javascript\" language=\"javascript\">alert('还没有开始上课!');window.top.notInClass();</script>");
        }
    }
    /// <summary>
    /// Page_Load时检查用户登录
    /// 可重载
    /// </summary>
    protected virtual void checkLogining()
    {
        if (getUser() == null)
        {
            GoLogin();
        }
        else
        {
            // Only students get a group. Teachers and other users go on with Group null.
            if (getUser().UserType == UserTypeEnum.Student)//进入班级
            {
                if (Group == null)
                { 
                        GetCrouseGroup();
                }
            }
        }
    }

    public string getSkinPath()
    {
        string skin = Utils.getConfigValue("skin");
        // commPath keeps the shared folder /Skin/{skin}. r adds /teacher for Teacher and Special
        // users and /student for students, and nothing for other types or when no one is signed
        // in.
        string r = commPath = "/Skin/" + skin;
        Users user = getUser();
        if (user != null)
        {
            switch (user.UserType)
            {
                case UserTypeEnum.Teacher:
                case UserTypeEnum.Special:
                    r += "/teacher";
                    break;
                case UserTypeEnum.Student:
                    r += "/student";
                    break;
                default:
                    break;
            }
        }
        return r;
    }

    public Users getUser()
    {
        // A missing session entry gives null, so callers must check before using the user.
        Users user = Session["user"] == null ? null: (Users)Session["user"];
        return user;
    }

    protected void alert(string msg)
    {
        StringBuilder Str = new StringBuilder();
        Str.AppendFormat("window.alert(\"{0}\");", msg);
        // The script key is fixed as "alert", so only the first alert registered in a request is
        // emitted; later ones with the same key are ignored.
        Page.ClientScript.RegisterStartupScript(Page.GetType(), "alert", Str.ToString(), true);
    }
    /// <summary>
    /// 保存 Template/TemplateForm.html 表单回发的数据(flag 为 add 时添加, update 时修改); 失败时写出提示
    /// </summary>
    protected bool SubmitTemplateForm()
    {
        Users user = getUser();
        System.Collections.Hashtable data = new System.Collections.Hashtable();
        foreach (string key in Request.Form.AllKeys)
        {
            // AllKeys can contain a null key for unnamed form values, and those are skipped.
            if (key != null)
                data[key] = Request.Form[key];
        }
        // Any flag other than add, including a missing one, is treated as an edit.
        OperateTypeEnum operate = Request["flag"] == "add" ? OperateTypeEnum.Add : OperateTypeEnum.Edit;
        // user is taken as non-null because checkLogining in OnInit ends anonymous requests. A
        // missing id is sent as -1.
        Result r = new TemplateBL().SubmitData(operate, Request["table"], user.SchoolID, data, Request["id"] ?? "-1", user.UserID.ToString(), Request["year"]);
        if (!r.Success)
            Response.Write("<script>alert('保存失败!" + HttpUtility.JavaScriptStringEncode(r.Message) + "');</script>");
        return r.Success;
    }

    /// <summary>
    /// 页面方法 DelData 删除前: 已登录, 且表(去掉 _Lin)是数据表单(DA_FormInfo)
    /// </summary>
    protected static bool CanDelData(string table)
    {
        Users user = HttpContext.Current.Session == null ? null : HttpContext.Current.Session["user"] as Users;
        // The 4-character _Lin suffix is removed so a holding table checks against its form, e.g.
        // 学生_Lin becomes 学生. A null table becomes the empty string.
        string form = (table ?? "").EndsWith("_Lin") ? table.Substring(0, table.Length - 4) : table ?? "";
        return user != null && new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getAllinfoTableName(form).Rows.Count > 0;
    }

    protected static bool IsSafeOrder(string order)
    {
        // The direction is the text after the last space, so "姓名 desc" splits into name 姓名 and dir
        // desc. Text with no space, or whose only space is first, is rejected.
        int pos = order.LastIndexOf(' ');
        if (pos <= 0) return false;
        string dir = order.Substring(pos + 1).ToLower();
        string name = order.Substring(0, pos);
        if ((dir != "asc" && dir != "desc") || name.Contains("--") || name.Contains("/*")) return false;
        foreach (char c in name)
        {
            // Whitespace, quotes, semicolons, commas, parentheses or square brackets anywhere in
            // the name part reject it. Only one bare column name followed by asc or desc passes.
            if (char.IsWhiteSpace(c) || "'\";,()[]".IndexOf(c) >= 0) return false;
        }
        return true;
    }

    protected void GoLogin()
    {
        StringBuilder phtml = new StringBuilder();
        phtml.Append("<script>");
        phtml.Append("window.top.location.href='/loginpre.aspx'");
        phtml.Append("</script>");
        Response.Write(phtml.ToString());
        // Response.End stops the rest of the page, which keeps an anonymous request from rendering
        // after the redirect script.
        Response.End();
    }
}
