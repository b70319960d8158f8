/*
 * Lists server drives, folders and .bak files as tree nodes for a client-side picker, and restores
 * the database from a chosen backup path. A first (non-postback) request carrying otherParam gets
 * an array of node objects with id, name and isParent, and the response ends there. Without
 * otherParam the page renders normally, and SaveBtn_Click later reads the path typed into
 * txtServerFilePath. Node text uses unquoted keys and single-quoted values, so it is
 * object-literal text rather than strict JSON.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.DA;
using System.IO;
using System.Text;
using System.Configuration;

public partial class teacher_OtherSchoolData : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.Params["otherParam"] != null)
            {
                StringBuilder json = new StringBuilder();
                json.Append("[");
                //初始化所有磁盘
                if (Request.Params["otherParam"] == "getServerDrive" && Request.Params["lv"] == null)
                {
                    string[] strDir = Directory.GetLogicalDrives();//获取服务器磁盘名
                    for (int i = 0; i < strDir.Length; i++)
                    {
                        // Backslashes are doubled in id so the client reads one literal backslash,
                        // and name drops them; drive "C:\" gives id C:\\ and name C:.
                        json.Append("{ id:'" + strDir[i].Replace("\\", "\\\\") + "',\tname:'" + strDir[i].Replace("\\", "") + "',\tisParent:true}");
                        // A comma goes only between items, so the last item has none.
                        if (strDir.Length - 1 != i)
                        {
                            json.Append(",");
                        }
                    }
                }
                else if (Request.Params["lv"] != null && Request.Params["lv"] != "")
                {
                    string levelPath = Request.Params["id"];
                    string[] dir = Directory.GetDirectories(levelPath);    //得到该目录下的所有目录
                    for (int i = 0; i < dir.Length; i++)
                    {
                        // The name is the text after the last backslash, and single quotes are
                        // escaped so they cannot close the quoted value.
                        json.Append("{ id:'" + dir[i].Replace("\\", "\\\\").Replace("'", "\\'") + "',\tname:'" + dir[i].Substring(dir[i].LastIndexOf("\\") + 1).Replace("'", "\\'") + "',\tisParent:true}");
                        if (dir.Length - 1 != i)
                        {
                            json.Append(",");
                        }
                    }
                    // Only files matching *.bak are listed, as leaf nodes (isParent:false).
                    string[] files = Directory.GetFiles(levelPath, "*.bak");		//获取该目录下的所有文件
                    // Joins the folder group and the file group with one comma, and only when both
                    // are non-empty.
                    if (files.Length > 0 && dir.Length > 0)
                    {
                        json.Append(",");
                    }
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Unlike folders, the file name keeps the full escaped path.
                        json.Append("{ id:'" + files[i].Replace("\\", "\\\\").Replace("'", "\\'") + "',\tname:'" + files[i].Replace("\\", "\\\\").Replace("'", "\\'") + "',\tisParent:false}");//仅获取目录中所有文件列表
                        if (files.Length - 1 != i)
                        {
                            json.Append(",");
                        }
                    }
                }
                json.Append("]");
                Response.Write(json.ToString());
                // Ending the response stops the rest of the page lifecycle, so only the array is
                // sent.
                Response.End();
            }
        }
    }

    protected void SaveBtn_Click(object sender, EventArgs e)
    {
        // The name of the database to restore comes from the SysDataBase app setting.
        string DbName = ConfigurationManager.AppSettings["SysDataBase"];
        if (!string.IsNullOrEmpty(txtServerFilePath.Text.Trim()))
        {
            LANBEREX.DORTELOR.DA.BDBackUpDA bdbackupda = new LANBEREX.DORTELOR.DA.BDBackUpDA();
            LANBEREX.DORTELOR.Entity.Result result = bdbackupda.RestoreDB("", DbName, txtServerFilePath.Text.Trim());
            if (!result.Success)
            {
                // Carriage returns and line feeds are removed so the message shows on one line.
                alert("执行错误：" + result.Message.ToString().Replace("\r", "").Replace("\n", ""));
                return;
            }
            // After a successful restore, the script shows a notice and sends the browser to
            // ../LoginOut.aspx.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "", "<script>alert('还原成功，请重新登录!');location.href = '../LoginOut.aspx';</script>");
        }
        else
        {
            alert("选择还原的数据库bak文件!");
        }
    }

    #region 公共方法
    /// <summary>
    /// When there is no backslash, LastIndexOf gives -1, so sp is 0 and the whole name comes back.
    /// </summary>
    public static string GetFileName(string fileName)
    {
        int sp = fileName.LastIndexOf("\\") + 1;
        return fileName.Substring(sp);
    }

    /// <summary>
    /// Measures width by counting characters above code 255 as 2 and others as 1, with len doubled.
    /// With len=2 (limit 4), "ab中文" reaches 4 at 中 and 6 at 文, so it returns "ab中" plus symbol. A
    /// string that fits comes back unchanged, without symbol.
    /// </summary>
    public static string CutString(string str, int len, string symbol = "")
    {
        len *= 2;
        int temp = 0;
        string result = "";
        for (int i = 0; i < str.Length; i++)
        {
            if (Math.Abs((int)str.Substring(i, 1).ToCharArray()[0]) > 255)
            {
                temp += 2;
            }
            else
            {
                temp++;
            }
            if (temp <= len)
            {
                result += str.Substring(i, 1);
            }
            else
            {
                return result + symbol;
            }
        }
        return str;
    }

    /// <summary>
    /// 得到文件的扩展名
    /// </summary>
    /// <param name="fileName">文件名</param>
    /// <returns></returns>
    public static string GetExtension(string fileName)
    {
        // With no dot the whole name is returned; "a.tar.gz" gives "gz".
        int sp = fileName.LastIndexOf(".") + 1;
        return fileName.Substring(sp);
    }

    /// <summary>
    /// The message is JavaScript-string-encoded so quotes in it cannot break the alert call.
    /// Startup scripts registered with the same type and key are kept once per page.
    /// </summary>
    public void alert(string msg)
    {
        this.Page.ClientScript.RegisterStartupScript(
            this.GetType(), "", "<script>alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');</script>");
    }
    #endregion
}
