/*
 * Drives the administrator's database maintenance pages and checks both their messages and the
 * database and files afterwards: backups, restores from a listed, uploaded or server-side file,
 * cleaning, upgrade scripts, merging another database, and initialisation. Steps that wipe data
 * run inside Restoring, which backs up the DA database first and restores it in a finally block,
 * so later tests in the collection find their data again. backupDir comes from the site's
 * Web.config, and the tests check that the pages write their .bak files under it. The
 * automatic-backup test calls the application's timer method by reflection, with the app settings
 * changed only for the length of the call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>The administrator's maintenance of the database: backups, restores, upgrade, merge and initialisation.</summary>
    [Collection("site")]
    public class MaintenanceTests
    {
        readonly SiteFixture site;
        readonly string backupDir;
        public MaintenanceTests(SiteFixture site)
        {
            this.site = site;
            // BackupPath is taken from the text of the site's Web.config with a regex; the pages
            // write their .bak files under this path, and the asserts compare against it.
            backupDir = Regex.Match(File.ReadAllText(Path.Combine(site.WebDir, "Web.config")), "key=\"BackupPath\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        SiteClient Admin() { return site.Client().SignIn("admin", "123456"); }

        /// <summary>Makes a form table (registered in DA_FormInfo) with one row.</summary>
        void Form(string name, string row)
        {
            // The name and row text go straight into the SQL, so they must not contain ] or '. The
            // form gets orderno 99 and 编号 'M', so it is registered like the site's own forms.
            site.Sql("create table [" + name + "] (序号 int identity(1,1) primary key, 名称 nvarchar(50))");
            site.Sql("insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, orderno) values (N'" + name + "', 'M', N'" + name + "', 99);"
                + "insert into [" + name + "] (名称) values (N'" + row + "')");
        }

        int Count(string sql) { return site.Sql(sql).Rows.Count; }

        /// <summary>Runs a step that wipes data, then puts the database back as it was.</summary>
        void Restoring(Action step)
        {
            // The file goes beside the site directory with a GUID in its name, so runs do not
            // collide; SQL Server writes it, so the path must be reachable from the server.
            string file = Path.Combine(Path.GetDirectoryName(site.WebDir), "before-" + Guid.NewGuid().ToString("N") + ".bak");
            site.Sql("backup database DA to disk='" + file + "'");
            // The restore sits in finally, so the database is put back even when an assertion
            // inside the step fails.
            try { step(); }
            finally { site.Sql("restore database DA from disk='" + file + "'"); }
        }

        static string Button(string html, string file, string id)
        {
            // In the backup list each file name is followed by its restore button and then its
            // delete button. The regex captures both generated names, ending in $RestoreBtn and
            // $DelRestoreBtn; "RestoreBtn" picks the first and any other id picks the second. The
            // result is "" when the file is not listed.
            return Regex.Match(html, Regex.Escape(file) + "\\s*<input[^>]*name=\"([^\"]*\\$RestoreBtn)\"[^>]*>\\s*<input[^>]*name=\"([^\"]*\\$DelRestoreBtn)\"")
                .Groups[id == "RestoreBtn" ? 1 : 2].Value;
        }

        [Fact]
        public void BackupsAreMadeListedRestoredAndDeleted()
        {
            site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'备份前的公告', N'', getdate())");
            var c = Admin();
            c.Get("/teacher/DataManager.aspx");
            c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "BackUpBtn", "备份数据库" } });
            // The success message carries the full path of the new file; its file name is what the
            // list and the buttons are keyed on.
            string path = Regex.Match(c.Html, "文件备份成功! 文件路径：([^\"]*)\"").Groups[1].Value;
            string name = Path.GetFileName(path);
            Assert.True(File.Exists(path));
            Assert.StartsWith(backupDir, path);
            // <td> is replaced by ">" so one pattern finds the name as a table cell, with line
            // endings normalised to \n.
            Assert.Contains(">" + name + "\n", c.Html.Replace("\r", "").Replace("<td>", ">"));

            // This notice is written after the backup, so a restore must remove it and keep the
            // one written before.
            site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'备份后的公告', N'', getdate())");
            c.Get("/teacher/DataManager.aspx");
            // The page is fetched again so the buttons are read from the current list.
            c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { Button(c.Html, name, "RestoreBtn"), "还原" } });
            Assert.Contains("文件还原成功!", c.Html);
            Assert.Equal(1, Count("select * from Bulletin where title = N'备份前的公告'"));
            Assert.Equal(0, Count("select * from Bulletin where title = N'备份后的公告'"));

            // The delete button removes both the file on disk and its entry in the list.
            c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { Button(c.Html, name, "DelRestoreBtn"), "删除" } });
            Assert.Contains("删除成功!", c.Html);
            Assert.False(File.Exists(path));
            Assert.DoesNotContain(name, c.Html);
        }

        [Fact]
        public void DataIsCleanedOrClearedAfterABackup()
        {
            Restoring(() =>
            {
                Form("清理表单", "清理行");
                site.Sql("insert into ShenHeLog (TableName, UserID) values (N'清理表单', 'dm')");
                var c = Admin();
                c.Get("/teacher/DataManager.aspx");
                // ClearBtn0 (数据清理) empties the form tables and keeps ShenHeLog; the row with
                // UserID 'dm' is still there afterwards.
                c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "ClearBtn0", "数据清理" } });
                Assert.Contains("删除成功!", c.Html);
                Assert.Equal(0, Count("select * from 清理表单"));
                Assert.Equal(1, Count("select * from ShenHeLog where UserID = 'dm'"));

                site.Sql("insert into 清理表单 (名称) values (N'清空行')");
                // ClearBtn (清空数据库) first makes a backup, whose path the message gives, and then
                // empties both the forms and ShenHeLog. The file is deleted so it does not pile up
                // in the backup folder.
                c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "ClearBtn", "清空数据库" } });
                string path = Regex.Match(c.Html, "文件备份成功! 文件路径：([^\"]*)\"").Groups[1].Value;
                Assert.True(File.Exists(path));
                Assert.Equal(0, Count("select * from 清理表单"));
                Assert.Equal(0, Count("select * from ShenHeLog where UserID = 'dm'"));
                File.Delete(path);
            });
        }

        [Fact]
        public void ClearingAfterAFailedRestoreEmptiesTheForms()
        {
            Restoring(() =>
            {
                Form("还原失败后清空表单", "第一行");
                var c = Admin();
                c.Get("/teacher/DataManager.aspx");
                c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "ClearBtn", "清空数据库" } });
                Assert.Equal(0, Count("select * from 还原失败后清空表单"));
                site.Sql("insert into 还原失败后清空表单 (名称) values (N'第二行')");

                // A backup is made and its file deleted at once, so the restore that follows fails
                // with SQL Server's "Cannot open backup device"; the clear after that still has to
                // empty the form.
                c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "BackUpBtn", "备份数据库" } });
                string path = Regex.Match(c.Html, "文件备份成功! 文件路径：([^\"]*)\"").Groups[1].Value;
                File.Delete(path);
                c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { Button(c.Html, Path.GetFileName(path), "RestoreBtn"), "还原" } });
                Assert.Contains("Cannot open backup device", c.Html);
                c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "ClearBtn", "清空数据库" } });
                Assert.Equal(0, Count("select * from 还原失败后清空表单"));
            });
        }

        [Fact]
        public void AutomaticBackupIsSwitchedOnAndBacksUpEachTick()
        {
            var c = Admin();
            c.Get("/teacher/DataManager.aspx");
            // The start time is set a second back to allow for file-time resolution. Posting
            // CheckBox1 with "on" switches automatic backup on and makes one backup at once.
            DateTime start = DateTime.Now.AddSeconds(-1);
            c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "CheckBox1" }, { "CheckBox1", "on" } });
            Assert.Contains("设置成功!", c.Html);
            Assert.Contains(Directory.GetFiles(backupDir, "*.bak"), f => File.GetLastWriteTime(f) >= start);
            // A new admin client reads the page, so the setting outlives the session that made it.
            Assert.Matches("<input[^>]*id=\"CheckBox1\"[^>]*checked", Admin().Get("/teacher/DataManager.aspx"));
            // The box is left out of the post, as a browser does with an unchecked box, and that
            // switches automatic backup off.
            c.PostBack("/teacher/DataManager.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "CheckBox1" } });
            Assert.DoesNotMatch("<input[^>]*id=\"CheckBox1\"[^>]*checked", Admin().Get("/teacher/DataManager.aspx"));

            // the hourly tick (global_asax.setBakUP), driven here rather than waited for, with its own backup folder
            string dir = Path.Combine(Path.GetDirectoryName(site.WebDir), "auto-" + Guid.NewGuid().ToString("N")) + "/";
            // AppSettings is read-only at run time; clearing NameObjectCollectionBase's private
            // IsReadOnly flag lets BackupPath and SysDataBase point at a fresh folder and the DA
            // database. The finally block removes both keys and sets the flag back.
            var settings = ConfigurationManager.AppSettings;
            PropertyInfo readOnly = typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            readOnly.SetValue(settings, false);
            settings["BackupPath"] = dir;
            settings["SysDataBase"] = "DA";
            // The application object is made directly and setBakUP is called with a null sender
            // and null arguments. With autobackup "false" nothing is written and the folder is
            // never made; with "true" one backup lands there.
            var app = new ASP.global_asax();
            MethodInfo tick = typeof(ASP.global_asax).GetMethod("setBakUP", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                app.Application["autobackup"] = "false";
                tick.Invoke(app, new object[] { null, null });
                Assert.False(Directory.Exists(dir));
                app.Application["autobackup"] = "true";
                tick.Invoke(app, new object[] { null, null });
            }
            finally
            {
                settings.Remove("BackupPath");
                settings.Remove("SysDataBase");
                readOnly.SetValue(settings, true);
            }
            string[] made = Directory.GetFiles(dir, "*.bak");
            Assert.Single(made);
            // The file is named from the time of the backup: four digits, then two and two joined
            // by hyphens, a space, and three pairs of digits joined by hyphens.
            Assert.Matches("^\\d{4}-\\d{2}-\\d{2} \\d{2}-\\d{2}-\\d{2}\\.bak$", Path.GetFileName(made[0]));
        }

        [Fact]
        public void ConsoleInitialisesCleansAndComputesThroughAjax()
        {
            Restoring(() =>
            {
                Form("控制台表单", "控制台行");
                // The 表值统计 row registers, under table code ZZ1, a SQL statement that counts 控制台表单
                // into 控制台统计.
                site.Sql("create table 控制台统计 (数量 int);"
                    + "insert into 表值统计 (表编号, 统计sql) values ('ZZ1', N'insert into 控制台统计 select count(*) from 控制台表单')");
                site.Sql("insert into ShenHeLog (TableName, UserID) values (N'控制台表单', 'dmi')");
                var c = Admin();
                Assert.Contains("run('innit')", c.Get("/teacher/DataManagerIndex.aspx"));
                // The yijianjisuan command runs every registered statistic and answers
                // {"result":"1"}; the one form row gives 1 in 控制台统计.
                Assert.Equal("{\"result\":\"1\"}", c.Ajax("/teacher/DataManagerIndex.aspx", new Dictionary<string, string> { { "cmd", "yijianjisuan" } }));
                Assert.Equal("1", site.Sql("select 数量 from 控制台统计").Rows[0][0].ToString());

                // The clear command empties the forms and keeps ShenHeLog, unlike innit below.
                c.Ajax("/teacher/DataManagerIndex.aspx", new Dictionary<string, string> { { "cmd", "clear" } });
                Assert.Equal(0, Count("select * from 控制台表单"));
                Assert.Equal(1, Count("select * from ShenHeLog where UserID = 'dmi'"));

                DateTime start = DateTime.Now.AddSeconds(-1);
                // innit makes a backup and also empties ShenHeLog, so the 'dmi' row is gone
                // afterwards.
                c.Ajax("/teacher/DataManagerIndex.aspx", new Dictionary<string, string> { { "cmd", "innit" } });
                Assert.Contains(Directory.GetFiles(backupDir, "*.bak"), f => File.GetLastWriteTime(f) >= start);
                Assert.Equal(0, Count("select * from ShenHeLog where UserID = 'dmi'"));
            });
        }

        [Fact]
        public void AnUploadedBackupIsRestoredAndAFileThatIsNotOneRefused()
        {
            string file = Path.Combine(Path.GetDirectoryName(site.WebDir), "upload-test.bak");
            site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'上传前的公告', N'', getdate())");
            // The backup is made between the two notices, so a restore from it keeps the first and
            // drops the second.
            site.Sql("backup database DA to disk='" + file + "'");
            site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'上传后的公告', N'', getdate())");
            var c = Admin();
            c.Get("/teacher/LookData.aspx");
            c.PostBackFile("/teacher/LookData.aspx", new Dictionary<string, string> { { "btnSave", "还原" } }, "BakFile", "upload-test.bak", File.ReadAllBytes(file));
            Assert.Contains("文件还原成功,请重新登录查看数据!", c.Html);
            Assert.Equal(1, Count("select * from Bulletin where title = N'上传前的公告'"));
            Assert.Equal(0, Count("select * from Bulletin where title = N'上传后的公告'"));
            // The upload is saved into the backup folder under a name that ends with "]" followed
            // by the uploaded file name.
            Assert.Contains(Directory.GetFiles(backupDir), f => f.EndsWith("]upload-test.bak"));

            c.Get("/teacher/LookData.aspx");
            // Bytes that are not a backup, and an empty upload with no file name, both give
            // 请检查是否有路径： and leave the data as it was.
            c.PostBackFile("/teacher/LookData.aspx", new Dictionary<string, string> { { "btnSave", "还原" } }, "BakFile", "not-a-backup.bak", Encoding.UTF8.GetBytes("不是备份"));
            Assert.Contains("请检查是否有路径：", c.Html);
            Assert.Equal(1, Count("select * from Bulletin where title = N'上传前的公告'"));

            c.Get("/teacher/LookData.aspx");
            c.PostBackFile("/teacher/LookData.aspx", new Dictionary<string, string> { { "btnSave", "还原" } }, "BakFile", "", new byte[0]);
            Assert.Contains("请检查是否有路径：", c.Html);
            Assert.Equal(1, Count("select * from Bulletin where title = N'上传前的公告'"));
            // Signing in again still leads to /teacher/index.aspx after these restores.
            Assert.Equal("/teacher/index.aspx", Admin().Last.Headers.Location.ToString());
        }

        [Fact]
        public void ABackupChosenOnTheServerIsRestored()
        {
            string dir = Path.Combine(Path.GetDirectoryName(site.WebDir), "server-baks");
            string file = Path.Combine(dir, "server-test.bak");
            site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'服务器备份前', N'', getdate())");
            site.Sql("backup database DA to disk='" + file + "'");
            site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'服务器备份后', N'', getdate())");
            var c = Admin();
            // getServerDrive answers with tree nodes; with no level the root '/' comes back as a
            // parent node, and with lv=1 and a folder as id the nodes of that folder carry their
            // full paths as ids.
            Assert.Contains("{ id:'/',\tname:'/',\tisParent:true}", c.Get("/teacher/OtherSchoolData.aspx?otherParam=getServerDrive"));
            Assert.Contains("id:'" + file + "'", c.Get("/teacher/OtherSchoolData.aspx?otherParam=getServerDrive&lv=1&id=" + HttpUtility.UrlEncode(dir)));
            c.Get("/teacher/OtherSchoolData.aspx");
            // The restore takes the full server path typed into txtServerFilePath; on success its
            // script sends the browser to LoginOut.aspx.
            c.PostBack("/teacher/OtherSchoolData.aspx", new Dictionary<string, string> { { "txtServerFilePath", file }, { "SaveBtn", "还原" } });
            Assert.Contains("alert('还原成功，请重新登录!');location.href = '../LoginOut.aspx';", c.Html);
            Assert.Equal(1, Count("select * from Bulletin where title = N'服务器备份前'"));
            Assert.Equal(0, Count("select * from Bulletin where title = N'服务器备份后'"));
        }

        [Fact]
        public void ServerRestoreRefusesAnEmptyPathAndAMissingFile()
        {
            var c = Admin();
            c.Get("/teacher/OtherSchoolData.aspx");
            // A path of one space is refused as empty.
            c.PostBack("/teacher/OtherSchoolData.aspx", new Dictionary<string, string> { { "txtServerFilePath", " " }, { "SaveBtn", "还原" } });
            Assert.Contains("alert('选择还原的数据库bak文件!')", c.Html);
            // A path to a file that does not exist returns SQL Server's own error inside the
            // alert.
            c.PostBack("/teacher/OtherSchoolData.aspx", new Dictionary<string, string> { { "txtServerFilePath", "/nowhere/none.bak" }, { "SaveBtn", "还原" } });
            Assert.Contains("alert('执行错误：Cannot open backup device", c.Html);
        }

        [Fact]
        public void AnUpgradeScriptRunsBatchByBatch()
        {
            // The GO lines, in upper or lower case on their own lines, cut the script into three
            // batches; the two inserts give 2 rows.
            string script = "create table 升级表 (名称 nvarchar(50))\r\nGO\r\ninsert into 升级表 (名称) values (N'第一批')\r\ngo\r\ninsert into 升级表 (名称) values (N'第二批')\r\n";
            var c = Admin();
            c.Get("/teacher/Shengji.aspx");
            c.PostBackFile("/teacher/Shengji.aspx", new Dictionary<string, string> { { "btnSave", "升级" } }, "fuSql", "upgrade.sql", Encoding.UTF8.GetBytes(script));
            Assert.Contains("sql脚本执行成功!", c.Html);
            Assert.Equal(2, Count("select * from 升级表"));
            // The uploaded script is kept in Upload/sql under a name ending in "_.sql".
            Assert.Single(Directory.GetFiles(Path.Combine(site.WebDir, "Upload/sql"), "*_.sql"));
            // A script that fails in SQL Server gives the failure message.
            c.PostBackFile("/teacher/Shengji.aspx", new Dictionary<string, string> { { "btnSave", "升级" } }, "fuSql", "broken.sql", Encoding.UTF8.GetBytes("insert into 没有的表 (名称) values (N'x')\r\n"));
            Assert.Contains("sql脚本执行失败!", c.Html);
        }

        [Fact]
        public void FormsOfAnotherDatabaseAreMergedAndAMissingTableReported()
        {
            Form("汇总表单", "本校的行");
            string file = Path.Combine(Path.GetDirectoryName(site.WebDir), "summary.bak");
            // The DA database, holding the form's one row, is copied into SummarySchool by backup
            // and restore.
            site.Sql("backup database DA to disk='" + file + "'; restore database SummarySchool from disk='" + file + "'");
            // In the copy, proc_InitData 1 runs before two rows are added, and the merge then
            // reports 总共2-->导入2条数据, so the copy holds just those two. DA then has 本校的行 and 本校的行二,
            // and the merge makes 4.
            site.Sql("use SummarySchool; exec proc_InitData 1; insert into 汇总表单 (名称) values (N'分校的行一'); insert into 汇总表单 (名称) values (N'分校的行二')");
            site.Sql("insert into 汇总表单 (名称) values (N'本校的行二')");
            // This form is made only after the copy, so SummarySchool has no such table and the
            // merge names it as missing there.
            Form("汇总缺表", "只在本校");

            var c = site.Client().SignIn("admin", "123456");
            string page = c.Get("/SQLSummary.aspx");
            // The list of databases to merge offers SummarySchool and leaves out DA itself.
            Assert.Contains("value=\"SummarySchool\"", page);
            Assert.DoesNotContain("value=\"DA\"", page);
            c.PostBack("/SQLSummary.aspx", new Dictionary<string, string> { { "hidValue", "SummarySchool" }, { "btnSave", "汇总" } });
            Assert.Contains("导入成功", c.Html);
            Assert.Contains("汇总表单-->总共2-->导入2条数据", c.Html);
            Assert.Contains("数据库：[SummarySchool]-->汇总缺表;", c.Html);
            Assert.Equal(4, Count("select * from 汇总表单"));
            Assert.Equal(1, Count("select * from 汇总表单 where 名称 = N'分校的行二'"));
        }

        [Fact]
        public void InitialisationWipesTheDataForTheSignedInUserOnly()
        {
            Restoring(() =>
            {
                Form("初始化表单", "初始化行");
                string id = site.Sql("select UserID from [User] where LoginName = 'admin'").Rows[0][0].ToString();
                var c = Admin();
                // The page writes the signed-in user's ID into its script as userid.
                Assert.Contains("userid=" + id + "'", c.Get("/aspx/admin/SystemInit.aspx"));
                Assert.Contains("btnInit", c.Html);
                // A userid of 0, or one that differs from the session's (the admin ID with a 9
                // appended), is refused with -1 and the form row stays.
                Assert.Equal("-1|请登陆后在操作！！！", c.Ajax("/aspx/ajax/page/SysInit.aspx", new Dictionary<string, string> { { "userid", "0" } }));
                Assert.Equal("-1|请登陆后在操作！！！", c.Ajax("/aspx/ajax/page/SysInit.aspx", new Dictionary<string, string> { { "userid", id + "9" } }));
                Assert.Equal(1, Count("select * from 初始化表单"));

                // With the signed-in user's own ID the page wipes the forms, logs 清除数据成功 in SysLog
                // under that ID, and keeps the admin account.
                Assert.Equal("1|执行完毕!", c.Ajax("/aspx/ajax/page/SysInit.aspx", new Dictionary<string, string> { { "userid", id } }));
                Assert.Equal(0, Count("select * from 初始化表单"));
                Assert.Equal(1, Count("select * from SysLog where UserID = " + id + " and Message = N'清除数据成功'"));
                Assert.Equal(1, Count("select * from [User] where LoginName = 'admin'"));
            });
        }

        [Fact]
        public void TheAdministratorsMenuLinksTheMaintenancePages()
        {
            string left = Admin().Get("/teacher/left.aspx");
            // Each maintenance page must be linked from the administrator's menu into mainFrame.
            foreach (var url in new[] { "/teacher/DataManagerIndex.aspx", "/teacher/DataManager.aspx", "/teacher/LookData.aspx", "/teacher/OtherSchoolData.aspx", "/teacher/Shengji.aspx", "/SQLSummary.aspx", "/aspx/admin/SystemInit.aspx" })
                Assert.Contains("href=\"" + url + "\" target=\"mainFrame\"", left);
        }
    }
}
