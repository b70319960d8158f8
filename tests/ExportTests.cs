/*
 * These xUnit tests drive the site's export and import pages over HTTP as the admin user, using
 * the shared SiteFixture for its client, its SQL access and its web directory. An export test
 * seeds a row, posts an export button and checks the request row in UserExcelPort. It then polls
 * until NorlaVan deletes that row, posts back the download link and opens the returned bytes with
 * NPOI or SharpZipLib to find the seeded value. Row returns a Cleanup, so seeded rows are deleted
 * when the using block ends, even after a failed assert. Other tests look in /proc for NorlaVan
 * processes, run NorlaVan under mono directly, and upload zip or SQL files to the import page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>The administrator's Excel export through NorlaVan (/ExportExcel.aspx), NorlaVan run by itself, and the import page (/ImportExcel.aspx).</summary>
    [Collection("site")]
    public class ExportTests
    {
        /// <summary>
        /// The fixture is shared by every test in the "site" collection, so all database changes a
        /// test makes must be undone before it returns.
        /// </summary>
        readonly SiteFixture site;
        public ExportTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Pairs alternate key and value, so V("Button1", "x") gives {Button1: x}; an odd count
        /// throws at kv[i + 1], and a repeated key keeps its last value.
        /// </summary>
        static Dictionary<string, string> V(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>
        /// Blocks on .Result to read the whole body of the client's last response as bytes.
        /// </summary>
        static byte[] Body(SiteClient c) { return c.Last.Content.ReadAsByteArrayAsync().Result; }

        /// <summary>The value of the hidden field hidTime: the id of the user whose export runs, or excel.</summary>
        static string HidTime(string html)
        {
            // The first regex finds the hidTime input tag whatever the order of its attributes,
            // and the second reads its value; when either match fails, the result is an empty
            // string.
            return Regex.Match(Regex.Match(html, "<input[^>]*id=\"hidTime\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>Signs in as admin and opens the export page from the menu, as a user would.</summary>
        SiteClient ExportPage()
        {
            var c = site.Client().SignIn("admin", "123456");
            // Checks that the left menu still links to t=2 before following that link.
            Assert.Contains("/teacher/menu.aspx?t=2", c.Get("/teacher/left.aspx"));
            c.Get("/teacher/menu.aspx?t=2");
            // menu.aspx answers with a redirect, which the client does not follow, so its Location
            // is checked and the page is then fetched explicitly.
            Assert.EndsWith("/ExportExcel.aspx", c.Last.Headers.Location.ToString());
            c.Get("/ExportExcel.aspx");
            return c;
        }

        /// <summary>
        /// The admin's UserID is what the export page puts in hidTime and what gets appended to
        /// DA_FormInfo.ExcelImportUserID.
        /// </summary>
        string AdminID() { return site.Sql("select UserID from [User] where LoginName = 'admin'").Rows[0][0].ToString(); }

        /// <summary>
        /// Runs its action on Dispose, so that Row's deletion can sit in a using block.
        /// </summary>
        sealed class Cleanup : IDisposable
        {
            readonly Action action;
            public Cleanup(Action action) { this.action = action; }
            public void Dispose() { action(); }
        }

        /// <summary>Adds a row to a seeded form for the current school and year; disposing deletes it again.</summary>
        IDisposable Row(string table, string column, string value)
        {
            // Only the first row of 当前学校 is used, and the seeded row gets that school and year so
            // that the export includes it.
            DataRow school = site.Sql("select CurrentSchoolID, CurrentYear from 当前学校").Rows[0];
            site.Sql("insert into [" + table + "] (学校代码, 学年, 录入人, 二级院系, [" + column + "]) values ('" + school[0] + "', '" + school[1] + "', '1', '', N'" + value + "')");
            // The delete matches on the column value alone, so each test uses a value of its own
            // and every row holding it is removed.
            return new Cleanup(() => site.Sql("delete from [" + table + "] where [" + column + "] = N'" + value + "'"));
        }

        /// <summary>Waits until NorlaVan has answered the request (its row in UserExcelPort is gone).</summary>
        void WaitForNorlaVan()
        {
            // Polls every 500 ms up to 120 times, so about 60 seconds; the assert then turns a
            // timeout into a failure instead of a hang.
            for (int i = 0; i < 120 && site.Sql("select UserID from UserExcelPort").Rows.Count > 0; i++) Thread.Sleep(500);
            Assert.Empty(site.Sql("select UserID from UserExcelPort").Rows);
        }

        /// <summary>The cell texts of a sheet, one string.</summary>
        static string Cells(ISheet sheet)
        {
            var text = new StringBuilder();
            // LastRowNum is a zero-based index, hence <=; GetRow gives null for rows never
            // written, and those are skipped.
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                // Each cell ends with '|', so cells A and B give "A|B|", and a search for "|B|"
                // matches a whole cell except the first one of the sheet.
                if (row != null) foreach (ICell cell in row.Cells) text.Append(cell.ToString()).Append('|');
            }
            return text.ToString();
        }

        static bool HasEntry(byte[] zip, string name)
        {
            // GetEntry returns null when the archive has no entry of that name.
            using (var z = new ZipFile(new MemoryStream(zip))) return z.GetEntry(name) != null;
        }

        static byte[] Entry(byte[] zip, string name)
        {
            // The entry is copied out before the ZipFile is disposed; a missing name makes
            // GetInputStream fail.
            using (var z = new ZipFile(new MemoryStream(zip)))
            using (var s = z.GetInputStream(z.GetEntry(name)))
            {
                var m = new MemoryStream();
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        [Fact]
        public void StatusWorkbookIsExportedThroughNorlaVanWithItsMacros()
        {
            using (Row("学校概况", "学校名称", "导出状态学校"))
            {
                var c = ExportPage();
                // Button1 asks for the macro workbook, which is request type 1, and the page then
                // puts the requesting user's id in hidTime.
                c.PostBack("/ExportExcel.aspx", V("Button1", "导出状态数据(.xlsm)"));
                Assert.Equal(AdminID(), HidTime(c.Html));
                Assert.Equal(1, Convert.ToInt32(site.Sql("select ExcelType from UserExcelPort").Rows[0][0]));
                // While the request row exists, the time query answers with JSON holding the
                // "jindu" progress text.
                Assert.Contains("\"jindu\":\"目前处理进度：", c.Get("/ExportExcel.aspx?time=" + AdminID()));
                WaitForNorlaVan();

                Assert.Contains("blUrl", c.Get("/ExportExcel.aspx"));
                // Sets __EVENTTARGET to the link's id, which replays the ASP.NET postback the link
                // would make.
                c.PostBack("/ExportExcel.aspx", V("__EVENTTARGET", "blUrl", "__EVENTARGUMENT", ""));
                byte[] file = Body(c);
                // xl/vbaProject.bin is the part of an .xlsm package that holds its macros.
                Assert.True(HasEntry(file, "xl/vbaProject.bin"));
                var book = new XSSFWorkbook(new MemoryStream(file));
                Assert.True(book.IsMacroEnabled());
                Assert.Contains("|导出状态学校|", Cells(book.GetSheet("A1-1学校概况")));
            }
        }

        [Fact]
        public void NetworkPackageIsAZipOfOneWorkbookPerForm()
        {
            using (Row("培训项目", "项目名称", "网络包培训"))
            {
                var c = ExportPage();
                c.PostBack("/ExportExcel.aspx", V("btnExcel", "导出网络版填报包(.zip)"));
                // The package request shows "excel" in hidTime instead of a user id.
                Assert.Equal("excel", HidTime(c.Html));
                Assert.Contains("\"jindu\":\"目前处理进度：", c.Get("/ExportExcel.aspx?time=excel"));
                WaitForNorlaVan();

                Assert.Contains("linkExcel", c.Get("/ExportExcel.aspx"));
                c.PostBack("/ExportExcel.aspx", V("__EVENTTARGET", "linkExcel", "__EVENTARGUMENT", ""));
                byte[] zip = Body(c);
                Assert.True(HasEntry(zip, "A1-1 学校概况.xls"));
                var book = new HSSFWorkbook(new MemoryStream(Entry(zip, "A2-1 培训项目.xls")));
                Assert.Contains("|网络包培训|", Cells(book.GetSheet("培训项目")));
                Assert.Empty(site.Sql("select ID from ImportTotal where ImportType = 1").Rows);
            }
        }

        [Fact]
        public void Workbook2019IsExportedAsXlsx()
        {
            using (Row("培训项目", "项目名称", "二零一九版培训"))
            {
                var c = ExportPage();
                c.PostBack("/ExportExcel.aspx", V("Button2", "导出2019导出版(.xlsx)"));
                // Button2 stores request type 3, where Button1 stores 1.
                Assert.Equal(3, Convert.ToInt32(site.Sql("select ExcelType from UserExcelPort").Rows[0][0]));
                WaitForNorlaVan();

                Assert.Contains("linkQL", c.Get("/ExportExcel.aspx"));
                c.PostBack("/ExportExcel.aspx", V("__EVENTTARGET", "linkQL", "__EVENTARGUMENT", ""));
                var book = new XSSFWorkbook(new MemoryStream(Body(c)));
                Assert.False(book.IsMacroEnabled());
                Assert.Contains("|二零一九版培训|", Cells(book.GetSheet("A2-1培训项目")));
            }
        }

        /// <summary>The ids of the running NorlaVan processes of this test's site.</summary>
        List<int> NorlaVans()
        {
            var ids = new List<int>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int id;
                if (!int.TryParse(Path.GetFileName(dir), out id)) continue;
                // cmdline holds the process arguments, so a substring match on this site's
                // NorlaVan.exe path leaves out other sites' processes; a process that exits during
                // the scan throws IOException and is skipped.
                try { if (File.ReadAllText(dir + "/cmdline").Contains(site.WebDir + "/Debug/NorlaVan.exe")) ids.Add(id); }
                catch (IOException) { }
            }
            return ids;
        }

        [Fact]
        public void CancelEndsNorlaVanAndDeletesTheRequest()
        {
            var c = ExportPage();
            c.PostBack("/ExportExcel.aspx", V("Button1", "导出状态数据(.xlsm)"));
            // Gives NorlaVan up to 2 seconds (20 × 100 ms) to start.
            for (int i = 0; i < 20 && NorlaVans().Count == 0; i++) Thread.Sleep(100);
            Assert.NotEmpty(NorlaVans());
            c.PostBack("/ExportExcel.aspx", V("btnDelete", "取消导出"));
            Assert.EndsWith("/ExportExcel.aspx", c.Last.Headers.Location.ToString());
            Assert.Empty(site.Sql("select UserID from UserExcelPort").Rows);
            // Gives the cancelled NorlaVan up to 5 seconds (20 × 250 ms) to exit.
            for (int i = 0; i < 20 && NorlaVans().Count > 0; i++) Thread.Sleep(250);
            Assert.Empty(NorlaVans());
            // Once nothing is running, the export buttons are no longer hidden.
            Assert.DoesNotContain("display:none", c.Get("/ExportExcel.aspx"));
            // the cancelled request leaves the user's id on the forms it had not yet exported
            site.Sql("update DA_FormInfo set ExcelImportUserID = replace(ExcelImportUserID, '," + AdminID() + "', '')");
        }

        [Fact]
        public void BackupIsMadeAndOfferedForDownload()
        {
            var c = ExportPage();
            c.PostBack("/ExportExcel.aspx", V("btnBak", "备份数据库"));
            Assert.Contains("导出成功！", c.Html);
            Assert.Contains("lbBak", c.Get("/ExportExcel.aspx"));
            c.PostBack("/ExportExcel.aspx", V("__EVENTTARGET", "lbBak", "__EVENTARGUMENT", ""));
            // A backup file is accepted only if it starts with the SQLite file header.
            Assert.StartsWith("SQLite format 3", Encoding.ASCII.GetString(Body(c), 0, 15));
        }

        [Fact]
        public void ExportPageHidesItsButtonsWhileAnExportRunsAndReportsMissingFiles()
        {
            var c = ExportPage();
            // A request row for user 4242 makes the page treat an export as running, whether or
            // not NorlaVan exists for it.
            site.Sql("insert into UserExcelPort (UserID, FilePath, AddDate, ExcelType) values (4242, '', getdate(), 1)");
            try
            {
                string page = c.Get("/ExportExcel.aspx");
                Assert.Equal("4242", HidTime(page));
                Assert.Matches("<input[^>]*name=\"Button1\"[^>]*display:none", page);
            }
            finally { site.Sql("delete from UserExcelPort where UserID = 4242"); }

            // Removing every backup and zip package leaves the download links with nothing to
            // serve.
            foreach (string bak in Directory.GetFiles(Path.Combine(site.WebDir, "UpLoad/bak"))) File.Delete(bak);
            foreach (string zip in Directory.GetFiles(Path.Combine(site.WebDir, "UpLoad/Excel"), "*.zip")) File.Delete(zip);
            c.Get("/ExportExcel.aspx");
            Assert.DoesNotContain("id=\"lbBak\"", c.Html);
            // The lbBak link is not rendered, but a forged postback must still get the
            // missing-file message.
            c.PostBack("/ExportExcel.aspx", V("__EVENTTARGET", "lbBak", "__EVENTARGUMENT", ""));
            Assert.Contains("文件不存在!", c.Html);
            c.PostBack("/ExportExcel.aspx", V("__EVENTTARGET", "linkExcel", "__EVENTARGUMENT", ""));
            Assert.Contains("文件不存在!", c.Html);
        }

        /// <summary>Runs web/Debug/NorlaVan.exe of the test's site, as README says, and returns what it printed.</summary>
        string RunNorlaVan()
        {
            // NorlaVan is started with the Debug directory as its working directory.
            var psi = new ProcessStartInfo("mono", "NorlaVan.exe")
            {
                WorkingDirectory = Path.Combine(site.WebDir, "Debug"),
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var p = Process.Start(psi))
            {
                // Standard output is read to the end before WaitForExit, so the child cannot block
                // on a full pipe; the wait then allows 2 minutes.
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(120000));
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        [Fact]
        public void NorlaVanRunByItselfAnswersTheRequestRow()
        {
            // With no request rows, NorlaVan prints nothing and exits with 0.
            Assert.Equal("", RunNorlaVan());

            using (Row("学校概况", "学校名称", "独立运行学校"))
            {
                // Marks every form with ExcelImport '1' as pending for user 4343 and queues a type
                // 1 request whose FilePath is the web directory with a trailing slash.
                site.Sql("update DA_FormInfo set ExcelImportUserID = convert(varchar, ExcelImportUserID) + ',4343' where ExcelImport = '1';"
                    + "insert into UserExcelPort (UserID, FilePath, AddDate, ExcelType) values (4343, '" + site.WebDir + "/', getdate(), 1)");
                Assert.Contains("执行完成", RunNorlaVan());
                Assert.Empty(site.Sql("select UserID from UserExcelPort").Rows);
                // A finished run must have removed both the request row and every ",4343" mark.
                Assert.Empty(site.Sql("select ID from DA_FormInfo where ExcelImportUserID like '%,4343%'").Rows);
                string school = site.Sql("select CurrentSchoolID from 当前学校").Rows[0][0].ToString();
                // The workbook name is today's date as yyyyMMdd, an underscore, the school id and
                // "V2.19.xlsm", under UpLoad.
                string file = Path.Combine(site.WebDir, "UpLoad", DateTime.Now.ToString("yyyyMMdd") + "_" + school + "V2.19.xlsm");
                var book = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(file)));
                Assert.Contains("|独立运行学校|", Cells(book.GetSheet("A1-1学校概况")));
            }
        }

        /// <summary>Signs in as admin and opens the import page from the menu.</summary>
        SiteClient ImportPage()
        {
            var c = site.Client().SignIn("admin", "123456");
            Assert.Contains("/teacher/menu.aspx?t=1", c.Get("/teacher/left.aspx"));
            c.Get("/teacher/menu.aspx?t=1");
            Assert.EndsWith("/ImportExcel.aspx", c.Last.Headers.Location.ToString());
            c.Get("/ImportExcel.aspx");
            return c;
        }

        [Fact]
        public void ImportUnzipsAnUploadedPackageIntoTheSite()
        {
            var zip = new MemoryStream();
            // Disposing ZipOutputStream writes the end of the archive; ToArray still works after
            // the MemoryStream is closed.
            using (var z = new ZipOutputStream(zip))
            {
                z.PutNextEntry(new ZipEntry("importtest/readme.txt"));
                byte[] text = Encoding.UTF8.GetBytes("update package");
                z.Write(text, 0, text.Length);
            }
            var c = ImportPage();
            c.PostBackFile("/ImportExcel.aspx", V("ImportBtn", "导入"), "FileUpload1", "package.zip", zip.ToArray());
            Assert.Contains("执行成功请重新登录!", c.Html);
            // A fresh client fetching the entry shows that the package was unpacked into the web
            // root.
            Assert.Equal("update package", site.Client().Get("/importtest/readme.txt"));
            Assert.False(File.Exists(Path.Combine(site.WebDir, "package.zip")));
        }

        [Fact]
        public void ImportPageOffersTheTemplateZip()
        {
            var c = ImportPage();
            c.PostBack("/ImportExcel.aspx", V("DownTemplateBtn", "下载模板"));
            // The template download must equal the zip stored on disk byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(site.WebDir, "ExcelTemplate/ExcelTemplate.zip")), Body(c));
            Assert.True(HasEntry(Body(c), "A1-1 学校概况.xls"));
        }

        [Fact]
        public void UploadedSqlScriptRunsThroughOsql()
        {
            var c = ImportPage();
            // GO ends each batch, as osql expects.
            byte[] script = Encoding.UTF8.GetBytes("insert into 汇总报表SQL (Sql, 报表名) values ('select 1', N'脚本导入报表')\nGO\n");
            c.PostBackFile("/ImportExcel.aspx", V("Button2", "执行"), "fuSql", "update.sql", script);
            Assert.Contains("sql脚本执行成功！", c.Html);
            Assert.Single(site.Sql("select Sql from 汇总报表SQL where 报表名 = N'脚本导入报表'").Rows);
            site.Sql("delete from 汇总报表SQL where 报表名 = N'脚本导入报表'");
            // A script that writes to a table that does not exist must give the failure message.
            c.PostBackFile("/ImportExcel.aspx", V("Button2", "执行"), "fuSql", "broken.sql", Encoding.UTF8.GetBytes("insert into 没有的表 (名称) values (N'x')\nGO\n"));
            Assert.Contains("sql脚本执行失败！", c.Html);
        }

        [Fact]
        public void ImportRefusesAFileThatIsNotAZip()
        {
            var c = ImportPage();
            // A .zip name with content that is not a zip gets the permission message and no
            // success text.
            c.PostBackFile("/ImportExcel.aspx", V("ImportBtn", "导入"), "FileUpload1", "broken.zip", Encoding.UTF8.GetBytes("not a zip"));
            Assert.Contains("网站权限不够，请重新设置!", c.Html);
            Assert.DoesNotContain("执行成功", c.Html);
            // A name without .zip is rejected, and nothing is saved into the web root.
            c.PostBackFile("/ImportExcel.aspx", V("ImportBtn", "导入"), "FileUpload1", "notes.txt", Encoding.UTF8.GetBytes("not a package"));
            Assert.Contains("请上传zip文件!", c.Html);
            Assert.False(File.Exists(Path.Combine(site.WebDir, "notes.txt")));
        }
    }
}
