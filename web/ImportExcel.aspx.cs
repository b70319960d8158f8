/*
 * Serves an admin page that reads server, database, user and password out of the configured
 * connection string on first load. It then lets the user upload a zip that is unpacked into the
 * page's own folder, download a template zip, or upload a SQL script that osql.exe runs against
 * that database. The four values live in static fields, so every request and page instance shares
 * them and they keep whatever the last first load parsed. The script handler relies on a
 * non-postback load having filled them earlier.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;

using LANBEREX.DORTELOR.DA;
using System.Diagnostics;
using System.Globalization;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;

public partial class ImportExcel : BasePage
{
    /// <summary>
    /// Static, so one copy serves every user of the page; it stays empty until Page_Load has parsed
    /// a four-part connection string.
    /// </summary>
    private static string UserIP = string.Empty;
    private static string UserID = string.Empty;
    private static string PassWord = string.Empty;
    private static string DataBase = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string strConn = MyConfig.ConnectionString;
            if (!string.IsNullOrEmpty(strConn))
            {
                // Parsing is positional: exactly four semicolon-separated parts in the order
                // server, database, user, password, e.g. "a=srv;b=db;c=u;d=p" gives UserIP srv and
                // DataBase db. A trailing semicolon makes five parts and skips all four, and a
                // value containing '=' splits into three pieces, leaving that field empty.
                string[] strCount = strConn.Split(';');
                if (strCount.Length == 4)
                {
                    if (strCount[0].Split('=').Length == 2)
                    {
                        UserIP = strCount[0].Split('=')[1];
                    }
                    if (strCount[1].Split('=').Length == 2)
                    {
                        DataBase = strCount[1].Split('=')[1];
                    }
                    if (strCount[2].Split('=').Length == 2)
                    {
                        UserID = strCount[2].Split('=')[1];
                    }
                    if (strCount[3].Split('=').Length == 2)
                    {
                        PassWord = strCount[3].Split('=')[1];
                    }
                }
            }
        }
    }
    protected void ImportBtn_Click1(object sender, EventArgs e)
    {
        try
        {
            // MapPath("") resolves to the physical folder of the current page, so the zip is saved
            // and extracted beside this page.
            string patch = Server.MapPath("") + "/";
            if (!Directory.Exists(patch))
            {
                Directory.CreateDirectory(patch);
            }
            string uploadName = Path.GetFileName(FileUpload1.FileName);
            // Only the file name's extension decides acceptance, case-insensitively, so "A.ZIP"
            // passes.
            if (!string.Equals(Path.GetExtension(uploadName), ".zip", StringComparison.OrdinalIgnoreCase))
            {
                alert("请上传zip文件!");
                return;
            }
            string sourceFile = patch + uploadName;
            FileUpload1.SaveAs(sourceFile);
            // The uploaded zip is deleted only when extraction reports success; otherwise it stays
            // on disk.
            if (WinZipHelper.UnZipFile(sourceFile, patch))
            {
                FileControl.FileDel(sourceFile);
                alert("执行成功请重新登录!");
            }
            else
            {
                alert("网站权限不够，请重新设置!");
            }
        }
        catch (Exception ex)
        {
            // The exception text is flattened to one line, with backslashes and double quotes
            // escaped, before it reaches alert.
            alert(ex.Message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "!");
        }
    }
    protected void DownTemplateBtn_Click(object sender, EventArgs e)
    {
        Response.ContentType = "application/x-zip-compressed";
        Response.AddHeader("Content-Disposition", "attachment;filename=ExcelTemplate.zip");
        var file = Server.MapPath("") + @"/ExcelTemplate/ExcelTemplate.zip";
        // TransmitFile streams the file without buffering it in memory, and End stops page
        // processing so no page markup follows the zip bytes.
        Response.TransmitFile(file);
        Response.End();
    }

    //上传sql脚本并在本机数据库执行
    protected void Button2_Click(object sender, EventArgs e)
    {
        //上传文件进行执行
        string webPath = Server.MapPath("Upload/sql/");
        if (!Directory.Exists(webPath))
        {
            Directory.CreateDirectory(webPath);
        }
        // The name is a timestamp down to ten-thousandths of a second, so two uploads collide only
        // within the same 0.1 ms.
        var newsavefilename = System.DateTime.Now.ToString("yyyyMMddHHmmss_ffff", DateTimeFormatInfo.InvariantInfo) + "_.sql";
        var sourceFile = webPath + newsavefilename;
        fuSql.SaveAs(sourceFile);

        Process process = new Process();//创建进程对象
        process.StartInfo.FileName = "osql.exe";
        // -U user, -S server, -i script path (quoted so spaces survive), -d database, all taken
        // from the static fields.
        process.StartInfo.Arguments = string.Format(@"-U {0} -S {1} -i ""{2}"" -d {3}", UserID, UserIP, sourceFile, DataBase);
        // Must be false for the EnvironmentVariables setting below to take effect.
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.EnvironmentVariables["OSQLPASSWORD"] = PassWord;//密码不放在命令行中
        process.Start();
        // Blocks the request thread until osql finishes; success is judged by exit code 0 alone.
        process.WaitForExit();
        int exitCode = process.ExitCode;
        process.Close();
        if (exitCode == 0)
        {
            alert("sql脚本执行成功！");
        }
        else
        {
            alert("sql脚本执行失败！");
        }
        Response.Write("");
    }
}
