/*
 * Runs an uploaded SQL script against the application database with osql.exe. Page_Load splits the
 * configured connection string into server, database, user and password. These are held in static
 * fields, so every request shares them. The save button then stores the uploaded script under
 * Upload/sql, starts osql with those values, and reports success or failure from the exit code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.Common;
using System.Web.Profile;
using System.Globalization;
using System.Diagnostics;
using System.IO;
public partial class teacher_Shengji : System.Web.UI.Page
{
    private static string UserIP = string.Empty;
    private static string UserID = string.Empty;
    private static string PassWord = string.Empty;

    private static string DataBase = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The connection string is parsed on the first load, and again on any request where the
        // static server value is still empty.
        if (!IsPostBack || string.IsNullOrEmpty(UserIP))
        {
            var conStr =LANBEREX.DORTELOR.Entity.MyConfig.ConnectionString;
            if (!string.IsNullOrEmpty(conStr))
            {
                var strArrayCon = conStr.Split(';');
                // Only a string with exactly four ';'-separated parts is used, read in fixed order
                // as server, database, user and password. A part is taken only if it splits into
                // exactly two pieces on '=', so "Server=host" gives host.
                if (strArrayCon.Length == 4)
                {
                    if (strArrayCon[0].Split('=').Length == 2)
                    {
                        UserIP = strArrayCon[0].Split('=')[1];
                    }
                    if (strArrayCon[1].Split('=').Length == 2)
                    {
                        DataBase = strArrayCon[1].Split('=')[1];
                    }
                    if (strArrayCon[2].Split('=').Length == 2)
                    {
                        UserID = strArrayCon[2].Split('=')[1];
                    }
                    if (strArrayCon[3].Split('=').Length == 2)
                    {
                        PassWord = strArrayCon[3].Split('=')[1];
                    }
                }
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        var s_folder = Server.MapPath("../Upload/sql/");
        if (!Directory.Exists(s_folder))
        {
             Directory.CreateDirectory(s_folder);
        }
        // The file name is the local time formatted with the invariant culture as
        // yyyyMMddHHmmss_ffff, followed by "_.sql".
        var sql_fileName =DateTime.Now.ToString("yyyyMMddHHmmss_ffff", DateTimeFormatInfo.InvariantInfo) + "_.sql";
        var pathSql = s_folder + sql_fileName;
        fuSql.SaveAs(pathSql);
        var process = new Process();
        process.StartInfo.FileName = "osql.exe";
        process.StartInfo.Arguments = string.Format("-U {0} -S {1} -i {2} -d {3}", QuoteArg(UserID), QuoteArg(UserIP), QuoteArg(pathSql), QuoteArg(DataBase));
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.EnvironmentVariables["OSQLPASSWORD"] = PassWord;//密码不放在命令行中
        process.Start();
        process.WaitForExit();
        var exitCode = process.ExitCode;
        process.Close();
        // osql reports failure through a non-zero exit code, and this is the only check made on
        // the script's outcome.
        if (exitCode != 0)
        {
            Response.Write("<script>alert('sql脚本执行失败!');</script>");
            return;
        }
     
        Response.Write("<script>alert('sql脚本执行成功!');</script>");
    }

    private static string QuoteArg(string value)
    {
        // Wraps the value in double quotes and escapes any embedded quote with a backslash, so
        // ab"c becomes "ab\"c". A null value becomes an empty quoted pair.
        return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
    }
}
