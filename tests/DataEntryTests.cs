/*
 * Drives the collector pages under /student/ and TemplateForm.aspx over HTTP, checking each result
 * in the returned HTML and again in the database. Each test seeds its own collector and rows
 * through site.Sql, signs in a SiteClient, and then issues GETs, form postbacks, file postbacks
 * and page-method calls. The helpers build that data: AddCollector makes the login and its roles,
 * AddTraining inserts 培训项目 rows, Workbook builds uploaded .xls files, and Student and Body read
 * redirects and downloads. Tests that save or import call site.Collect(true) and restore
 * site.Collect(false) in finally, because the freeze test expects collection stopped when it
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>The collectors' data entry: the form lists, the entry form, Excel import and export, the rejected rows, copying a past year.</summary>
    [Collection("site")]
    public class DataEntryTests
    {
        /// <summary>
        /// The one fixture shared by every test in the "site" collection; all SQL and every client
        /// come from it, so each test filters its queries by its own collector's UserID.
        /// </summary>
        readonly SiteFixture site;
        public DataEntryTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Percent-encodes a value as UTF-8 for a query string, so a Chinese table name such as
        /// 培训项目 travels as escapes with uppercase hex. This is why some comparisons below lowercase
        /// both sides or ignore case.
        /// </summary>
        static string Q(string s) { return Uri.EscapeDataString(s); }

        /// <summary>Adds an active collector (password 123456) given the seeded role that fills 学校概况 and 培训项目; returns the UserID.</summary>
        int AddCollector(string loginName)
        {
            // LoginName and UserName both take the same parameter. ErJiYuanxi is set to an empty
            // string, and the numeric UserType and UserSate are inserted exactly as written.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, ErJiYuanxi) values (@n, '14e1b600b1fd579f47433b88e8d85291', @n, 3, 2, '')",
                new SqlParameter("@n", loginName));
            // Reads the identity back by LoginName. Every test passes a distinct login name, so
            // Rows[0] is the row just inserted.
            int id = Convert.ToInt32(site.Sql("select UserID from [User] where LoginName = @n", new SqlParameter("@n", loginName)).Rows[0][0]);
            // Copies every role that DA_Authority lists for 数据采集员 at 教务处 into DA_RoleConfig under
            // the new UserID, so the collector sees the forms that role fills. The id is an int,
            // so concatenating it into the SQL text keeps the statement well formed.
            site.Sql("insert into DA_RoleConfig (教工编号, 角色) select " + id + ", 角色 from DA_Authority where 职务 = N'数据采集员' and 工作机构 = N'教务处'");
            return id;
        }


        /// <summary>
        /// Inserts one 培训项目 row for school 10000 with 负责人 张三. 录入人 is stored as the user id's text,
        /// which is why later queries compare it with quoted strings.
        /// </summary>
        void AddTraining(int user, string year, string name, string type, int count)
        {
            site.Sql("insert into 培训项目 (学校代码, 学年, 录入人, 项目名称, 培训类型, 培训人数, 负责人) values ('10000', @y, @u, @n, @t, @c, N'张三')",
                new SqlParameter("@y", year), new SqlParameter("@u", user.ToString()), new SqlParameter("@n", name), new SqlParameter("@t", type), new SqlParameter("@c", count));
        }

        /// <summary>
        /// Returns the first column of the first row as an int. A count(*) always yields one row; a
        /// plain select such as the one for 培训人数 needs exactly one matching row, or Rows[0] throws.
        /// </summary>
        int Count(string sql)
        {
            return Convert.ToInt32(site.Sql(sql).Rows[0][0]);
        }

        /// <summary>An .xls workbook whose sheet holds the rows from the third row on (序号 first), as the form's template does.</summary>
        static byte[] Workbook(string sheetName, params string[][] rows)
        {
            // Built in memory with NPOI's HSSF classes, so the bytes are the legacy .xls format
            // the import expects. The sheet name matters because the import rejects a workbook
            // whose sheet is not named after the form.
            var wb = new HSSFWorkbook();
            ISheet sheet = wb.CreateSheet(sheetName);
            for (int r = 0; r < rows.Length; r++)
            {
                // Data starts at index 2, the third row, leaving the two rows above for the
                // template's headings. With two rows passed, the data lands at indexes 2 and 3.
                IRow row = sheet.CreateRow(r + 2);
                // Every cell is written as a string, numbers included, so the import's own check
                // has to decide that "25" is a number and "x" is not.
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            // Write serialises the whole workbook into the stream, and ToArray returns a copy that
            // outlives the disposed stream.
            using (var ms = new MemoryStream()) { wb.Write(ms); return ms.ToArray(); }
        }

        /// <summary>
        /// Blocks on the last response's body. The tests read downloads synchronously, so .Result
        /// keeps them free of await.
        /// </summary>
        static byte[] Body(SiteClient c) { return c.Last.Content.ReadAsByteArrayAsync().Result; }

        /// <summary>A redirect's location as a path from the site root (the pages redirect within /student/).
        /// Mono sends the location's Chinese as raw UTF-8, which browsers read as such and HttpClient reads as Latin-1.</summary>
        static string Student(string location)
        {
            // Turns the header string back into its Latin-1 bytes, one byte per char, and decodes
            // those bytes as UTF-8. A Chinese character that arrived as three mis-read chars
            // becomes one character again, while ASCII passes through unchanged.
            location = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(location));
            // An absolute location is kept as it is. A relative one such as
            // "DA_InfoCollect.aspx?..." is rooted at /student/, where the list pages live.
            return location.StartsWith("/") ? location : "/student/" + location;
        }

        /// <summary>Calls the page method DelData of a list page in c's session, as its script does.</summary>
        static string DelData(SiteClient c, string page, string table, string id)
        {
            // Builds the JSON argument object by hand with the table and id properties. The reply
            // is checked below for "d" holding the deleted id, or "err".
            return c.PageMethod(page, "DelData", "{\"table\":\"" + table + "\",\"id\":\"" + id + "\"}");
        }

        [Fact]
        public void PermissionListCopiesTheChosenFormsRowsOfAPastYear()
        {
            // The collector gets two 2023 training rows and a 2023 学校概况 row. The copy should pick
            // up only the form whose ID is posted and leave 学校概况 alone.
            int user = AddCollector("dc_copy");
            AddTraining(user, "2023", "往年项目一", "社会培训", 10);
            AddTraining(user, "2023", "往年项目二", "企业培训", 20);
            site.Sql("insert into 学校概况 (学校代码, 学年, 录入人, 学校名称) values ('10000', '2023', '" + user + "', N'往年学校')");
            string formID = site.Sql("select ID from DA_FormInfo where 表单名称 = N'培训项目'").Rows[0][0].ToString();
            site.Collect(true);
            try
            {
                var c = site.Client().SignIn("dc_copy", "123456");
                // Left.aspx must link the form list into the mainFrame target. This confirms that
                // AddCollector's roles reach the menu.
                Assert.Contains("href=\"PermissionList.aspx\" target=\"mainFrame\"", c.Get("/student/Left.aspx"));
                c.Get("/student/PermissionList.aspx");
                // Both sides are lowercased so the check does not depend on the hex case of the
                // escaped table name or the case of the path. The link carries year 2024, the
                // current collection year.
                Assert.Contains(("PermissionListMX.aspx?year=2024&amp;table=" + Q("培训项目")).ToLower(), c.Html.ToLower());
                // Raising the txtYear postback changes the copy source, and the page then offers
                // copying from 2023 into 2024.
                c.PostBack("/student/PermissionList.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "txtYear" }, { "txtYear", "2023" } });
                Assert.Contains("复制[2023]年 数据到[2024]年", c.Html);
                // Posting the form's ID with CopyDataBtn copies only that form's 2023 rows into
                // 2024.
                c.PostBack("/student/PermissionList.aspx", new Dictionary<string, string> { { "txtYear", "2023" }, { "txtCopyDataID", formID }, { "CopyDataBtn", "复制" } });
                Assert.Contains("操作完成", c.Html);
                // Both 往年项目 rows now exist under 2024, matched by the like N'往年项目%' pattern.
                Assert.Equal(2, Count("select count(*) from 培训项目 where 学年 = '2024' and 录入人 = '" + user + "' and 项目名称 like N'往年项目%'"));
                // No 2024 学校概况 row was created, because its form was not the one chosen.
                Assert.Equal(0, Count("select count(*) from 学校概况 where 学年 = '2024' and 录入人 = '" + user + "'"));
            }
            finally
            {
                site.Collect(false);
                // The 学校概况 row was inserted directly by this test, so the test removes it itself.
                site.Sql("delete from 学校概况 where 录入人 = '" + user + "'");
            }
        }

        [Fact]
        public void PermissionListFreezesCopyingWhileCollectionIsStoppedOrForTheCurrentYear()
        {
            // No site.Collect(true) has run yet, so the page is expected in its stopped state.
            AddCollector("dc_freeze");
            var c = site.Client().SignIn("dc_freeze", "123456");
            c.Get("/student/PermissionList.aspx");
            Assert.Contains("数据被管理员冻结准备导出，暂时无法操作！", c.Html);
            // The regex allows any attributes between name and disabled, so the check survives
            // changes in attribute order or extra attributes.
            Assert.Matches("name=\"CopyDataBtn\"[^>]*disabled=\"disabled\"", c.Html);
            site.Collect(true);
            try
            {
                c.Get("/student/PermissionList.aspx");
                Assert.DoesNotContain("数据被管理员冻结", c.Html);
                // With collection running, the year box defaults to the current year, so the offer
                // reads 2024 to 2024. The button stays disabled because copying a year onto itself
                // is refused.
                Assert.Contains("复制[2024]年 数据到[2024]年", c.Html);
                Assert.Matches("name=\"CopyDataBtn\"[^>]*disabled=\"disabled\"", c.Html);
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void InfoCollectAddsViewsAndUpdatesARowThroughTheForm()
        {
            int user = AddCollector("dc_form");
            site.Collect(true);
            try
            {
                var c = site.Client().SignIn("dc_form", "123456");
                string list = "/student/datalist.aspx?year=2024&table=" + Q("培训项目");
                c.Get(list);
                // Pressing 添加 on the list answers with a redirect rather than a page. The add URL
                // is read from the Location header.
                c.PostBack(list, new Dictionary<string, string> { { "addBtn", "添加" } });
                string add = Student(c.Last.Headers.Location.OriginalString);
                Assert.StartsWith("/student/DA_InfoCollect.aspx?year=2024&flag=add&table=", add);
                c.Get(add);
                Assert.Contains("name=\"项目名称\"", c.Html);
                // Singleline is not set, so ".*" cannot cross a newline: the select and its 企业培训
                // option must sit on one line of the rendered HTML.
                Assert.Matches("<select[^>]*name=\"培训类型\"[^>]*>.*<option[^>]*value=\"企业培训\"", c.Html);
                // A save from the add form redirects back to the list. The row is then found by
                // 录入人, which is the only row this collector owns.
                c.PostBack(add, new Dictionary<string, string> { { "项目名称", "表单添加的项目" }, { "培训类型", "企业培训" }, { "培训人数", "12" }, { "负责人", "李四" }, { "bt_save", "保存" } });
                Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
                // The final true makes the comparison ignore case, so the hex case of the escaped
                // table name does not matter.
                Assert.Equal("/student/datalist.aspx?year=2024&table=" + Q("培训项目"), Student(c.Last.Headers.Location.OriginalString), true);
                var row = site.Sql("select * from 培训项目 where 录入人 = '" + user + "'").Rows[0];
                Assert.Equal("表单添加的项目", row["项目名称"]);
                Assert.Equal(12, Convert.ToInt32(row["培训人数"]));
                // 学年 comes from the year in the URL, not from a posted field.
                Assert.Equal("2024", row["学年"]);
                string id = row["序号"].ToString();

                string view = "/student/DA_InfoCollect.aspx?year=2024&table=" + Q("培训项目") + "&id=" + id + "&url=datalist.aspx&flag=view";
                // The view flag renders the saved value read-only. The regex needs value to come
                // just before name, as the page writes it.
                Assert.Matches("value=\"表单添加的项目\" name=\"项目名称\"[^>]*readonly", c.Get(view));
                string update = "/student/DA_InfoCollect.aspx?year=2024&table=" + Q("培训项目") + "&id=" + id + "&url=datalist.aspx&flag=update";
                c.Get(update);
                Assert.Contains("value=\"李四\"", c.Html);
                // This postback sends no bt_save, unlike the add form, yet it still saves and
                // redirects. The assertions on the next lines check exactly that.
                c.PostBack(update, new Dictionary<string, string> { { "项目名称", "改过的项目" }, { "培训类型", "社会培训" }, { "培训人数", "30" }, { "负责人", "李四" } });
                Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
                Assert.Equal("改过的项目", site.Sql("select 项目名称 from 培训项目 where 序号 = " + id).Rows[0][0]);
                c.Get(update);
                // A name containing a double quote is saved. When it is read back, the quote is
                // HTML-encoded as &quot; inside the value attribute, so it cannot end the
                // attribute early.
                c.PostBack(update, new Dictionary<string, string> { { "项目名称", "12\" 显示器" }, { "培训类型", "社会培训" }, { "培训人数", "30" }, { "负责人", "李四" } });
                Assert.Contains("value=\"12&quot; 显示器\"", c.Get(update));
                // After the add and two updates the collector still owns exactly one row, so
                // updates change the row in place rather than inserting new ones.
                Assert.Equal(1, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void InfoCollectShowsNothingForAMissingFormAndSavesOnlyWhileCollecting()
        {
            int user = AddCollector("dc_formcheck");
            var c = site.Client().SignIn("dc_formcheck", "123456");
            // An unknown table name renders no form at all.
            Assert.DoesNotContain("<form", c.Get("/student/DA_InfoCollect.aspx?year=2024&flag=add&table=" + Q("没有的表单") + "&url=datalist.aspx&id=-1"));
            // Without a flag, id -1 names no row, so again no form is rendered.
            Assert.DoesNotContain("<form", c.Get("/student/DA_InfoCollect.aspx?year=2024&table=" + Q("培训项目") + "&url=datalist.aspx&id=-1"));
            string add = "/student/DA_InfoCollect.aspx?year=2024&flag=add&table=" + Q("培训项目") + "&url=datalist.aspx&id=-1";
            c.Get(add);
            // This test never calls site.Collect(true), so saving is refused with the freeze
            // message. The form is shown again with its fields, and no row is written.
            c.PostBack(add, new Dictionary<string, string> { { "项目名称", "停采时添加" }, { "bt_save", "保存" } });
            Assert.Contains("数据被管理员冻结，暂时不能保存数据!", c.Html);
            Assert.Contains("name=\"项目名称\"", c.Html);
            Assert.Equal(0, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));
        }

        [Fact]
        public void DataListPagesSortsSearchesAndShowsAllWithTheStatisticsRow()
        {
            int user = AddCollector("dc_page");
            // Seventeen 2024 rows with 培训人数 1 to 17. Their sum is 17 × 18 / 2 = 153, which is the
            // figure expected in the statistics row.
            for (int i = 1; i <= 17; i++) AddTraining(user, "2024", "分页项目" + i.ToString("00"), "社会培训", i);
            // The 2023 row must be left out of the count, the sum and the listing of year 2024.
            AddTraining(user, "2023", "上年的项目", "社会培训", 100);
            var c = site.Client().SignIn("dc_page", "123456");
            string list = "/student/datalist.aspx?year=2024&table=" + Q("培训项目");
            c.Get(list);
            Assert.Contains("2.1 培训项目", c.Html);
            Assert.Contains("共 17 条", c.Html);
            Assert.Contains("> 统计</td>", c.Html);
            Assert.Contains(">153</span>", c.Html);
            // The first page holds 15 rows: 分页项目15 is shown and 分页项目16 is not.
            Assert.Contains(">分页项目15</span>", c.Html);
            Assert.DoesNotContain(">分页项目16</span>", c.Html);
            Assert.DoesNotContain("上年的项目", c.Html);

            // The next-page postback shows the remaining rows, 16 and 17, and no longer shows row
            // 01.
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "btnNextPage" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains(">分页项目17</span>", c.Html);
            Assert.DoesNotContain(">分页项目01</span>", c.Html);

            c.Get(list);
            // Hid_name and Hid_Paixu carry the sort column and direction for lbOrder. Sorting 项目名称
            // descending puts 17 first, so 01 falls off the first page.
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "lbOrder" }, { "__EVENTARGUMENT", "" }, { "Hid_name", "项目名称" }, { "Hid_Paixu", "desc" } });
            Assert.Contains(">分页项目17</span>", c.Html);
            Assert.DoesNotContain(">分页项目01</span>", c.Html);
            // The sort is checked by position: 17's cell appears before 16's in the HTML.
            Assert.True(c.Html.IndexOf(">分页项目17<") < c.Html.IndexOf(">分页项目16<"));

            // LinkButton1 shows every row on one page, so both ends, 01 and 17, appear together.
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "LinkButton1" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains(">分页项目01</span>", c.Html);
            Assert.Contains(">分页项目17</span>", c.Html);

            // The search matches "项目09" within 项目名称, and only 分页项目09 contains it, so the total
            // becomes 1.
            c.PostBack(list, new Dictionary<string, string> { { "selField", "项目名称" }, { "txtSeachData", "项目09" }, { "btnSeach", "查询" } });
            Assert.Contains("共 1 条", c.Html);
            Assert.Contains(">分页项目09</span>", c.Html);
        }

        [Fact]
        public void DataListDeletesOneRowAndAllTheUsersRows()
        {
            int user = AddCollector("dc_delete");
            // A second collector's row checks that deleting everything touches only the signed-in
            // user's rows.
            int other = AddCollector("dc_delete2");
            AddTraining(user, "2024", "要删的一行", "社会培训", 1);
            AddTraining(user, "2024", "要全删的行", "社会培训", 2);
            AddTraining(other, "2024", "别人的行", "社会培训", 3);
            string id = site.Sql("select 序号 from 培训项目 where 项目名称 = N'要删的一行'").Rows[0][0].ToString();
            var c = site.Client().SignIn("dc_delete", "123456");
            string list = "/student/datalist.aspx?year=2024&table=" + Q("培训项目");
            // The list page must carry the script that calls the DelData page method.
            Assert.Contains("PageMethods.DelData", c.Get(list));
            // The same call from a fresh client that never signed in returns err and deletes
            // nothing.
            Assert.Contains("\"d\":\"err\"", DelData(site.Client(), "/student/datalist.aspx", "培训项目", id));
            Assert.Equal(1, Count("select count(*) from 培训项目 where 序号 = " + id));
            Assert.Contains("\"d\":\"" + id + "\"", DelData(c, "/student/datalist.aspx", "培训项目", id));
            Assert.Equal(0, Count("select count(*) from 培训项目 where 序号 = " + id));
            // Deleting an id that is already gone also returns err.
            Assert.Contains("\"d\":\"err\"", DelData(c, "/student/datalist.aspx", "培训项目", id));

            c.Get(list);
            // 全部删除 removes all of this collector's 培训项目 rows, while the other collector's single
            // row stays.
            c.PostBack(list, new Dictionary<string, string> { { "DelAllBtn", "全部删除" } });
            Assert.Contains("全部删除成功", c.Html);
            Assert.Equal(0, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));
            Assert.Equal(1, Count("select count(*) from 培训项目 where 录入人 = '" + other + "'"));
        }

        [Fact]
        public void DataListImportsExcelAndPutsTheRejectedRowsIntoLin()
        {
            int user = AddCollector("dc_import");
            // One existing row, so a successful append of one row leaves two.
            AddTraining(user, "2024", "原有的项目", "社会培训", 1);
            site.Collect(true);
            try
            {
                var c = site.Client().SignIn("dc_import", "123456");
                string list = "/student/datalist.aspx?year=2024&table=" + Q("培训项目");
                c.Get(list);
                // Row 1 is valid. Row 2 has an empty 项目名称. Row 3 has a type missing from the
                // dropdown and a non-numeric count. The invalid rows should go to 培训项目_Lin with
                // their reasons in Yanzheng.
                byte[] file = Workbook("培训项目",
                    new[] { "1", "导入的项目", "企业培训", "25", "王五" },
                    new[] { "2", "", "社会培训", "5", "赵六" },
                    new[] { "3", "类型不对的项目", "没有的类型", "x", "钱七" });
                c.PostBackFile(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "import.xls", file);
                Assert.Contains("数据有误,请检查错误信息列表", c.Html);
                // The original row plus the one valid imported row makes 2. Both rejected rows
                // were kept out of 培训项目.
                Assert.Equal(2, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));
                Assert.Equal(25, Count("select 培训人数 from 培训项目 where 录入人 = '" + user + "' and 项目名称 = N'导入的项目'"));
                var lin = site.Sql("select 项目名称, Yanzheng from 培训项目_Lin where 录入人 = '" + user + "' order by 序号");
                Assert.Equal(2, lin.Rows.Count);
                // Ordered by 序号, the rejected rows come back in file order, and row 3 carries both
                // of its reasons in one Yanzheng text.
                Assert.Contains("项目名称不能为空", lin.Rows[0]["Yanzheng"].ToString());
                Assert.Contains("培训类型的值不在下拉选项中", lin.Rows[1]["Yanzheng"].ToString());
                Assert.Contains("培训人数应为数字", lin.Rows[1]["Yanzheng"].ToString());

                // The error_info postback lists the rejected rows with their messages.
                c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "error_info" }, { "__EVENTARGUMENT", "" } });
                Assert.Contains("导入产生的错误信息列表", c.Html);
                Assert.Contains("错误提示", c.Html);
                Assert.Contains("类型不对的项目", c.Html);

                c.Get(list);
                // Appending the same valid row again fails as a possible duplicate, and the count
                // stays at 2.
                c.PostBackFile(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "again.xls", Workbook("培训项目", new[] { "1", "导入的项目", "企业培训", "25", "王五" }));
                Assert.Contains("导入失败，请检查数据是否重复", c.Html);
                Assert.Equal(2, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));

                c.Get(list);
                // Overwrite replaces all of this collector's rows: the two new rows remain and
                // 原有的项目 is gone.
                c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "new.xls",
                    Workbook("培训项目", new[] { "1", "覆盖的项目", "社会培训", "8", "孙八" }, new[] { "2", "又一个项目", "社会培训", "9", "孙八" }));
                Assert.Contains("导入成功", c.Html);
                Assert.Equal(2, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));
                Assert.Equal(0, Count("select count(*) from 培训项目 where 录入人 = '" + user + "' and 项目名称 = N'原有的项目'"));

                // an overwrite whose row the database refuses (a name that must be unique among 唯一负责人's projects) replaces nothing
                site.Sql("insert into 培训项目 (学校代码, 学年, 录入人, 项目名称, 负责人) values ('10000', '2024', '0', N'别人的项目', N'唯一负责人')");
                // A filtered unique index makes the next import's row collide with the row owned
                // by '0', so the database refuses the insert.
                site.Sql("create unique index 培训项目_项目名称 on 培训项目 (项目名称) where 负责人 = N'唯一负责人'");
                c.Get(list);
                // The refused overwrite reports failure and leaves the two rows from the earlier
                // overwrite in place, so the delete and the insert succeed or fail together.
                c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "taken.xls", Workbook("培训项目", new[] { "1", "别人的项目", "社会培训", "3", "唯一负责人" }));
                Assert.Contains("导入失败", c.Html);
                Assert.Equal(2, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));
            }
            finally { site.Collect(false); site.Sql("drop index 培训项目_项目名称 on 培训项目"); }
        }

        [Fact]
        public void DataListImportChecksTheFileTheCollectionAndTheSingleRowForm()
        {
            int user = AddCollector("dc_importcheck");
            int other = AddCollector("dc_importcheck2");
            var c = site.Client().SignIn("dc_importcheck", "123456");
            string list = "/student/datalist.aspx?year=2024&table=" + Q("培训项目");
            byte[] file = Workbook("培训项目", new[] { "1", "停采时导入", "社会培训", "1", "周九" });
            c.Get(list);
            // Before site.Collect(true), import is refused with the freeze message.
            c.PostBackFile(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "stopped.xls", file);
            Assert.Contains("数据被管理员冻结，暂时不能导入数据!", c.Html);
            site.Collect(true);
            try
            {
                c.Get(list);
                // A postback with no file attached is answered with the request for a correct
                // Excel file.
                c.PostBack(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } });
                Assert.Contains("请上传正确Excel表!", c.Html);
                c.Get(list);
                // A workbook whose sheet is not named 培训项目 is rejected with the protected-sheet
                // message, and nothing is imported.
                c.PostBackFile(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "wrong.xls", Workbook("别的工作表", new[] { "1", "不会导入", "社会培训", "1", "周九" }));
                Assert.Contains("该表受保护，请取消受保护权限!", c.Html);
                Assert.Equal(0, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));

                // 学校概况 is a single-row form for the whole school: once another collector filled it, it can be neither appended to nor overwritten
                site.Sql("insert into 学校概况 (学校代码, 学年, 录入人, 学校名称) values ('10000', '2024', '" + other + "', N'已填的学校')");
                string school = "/student/datalist.aspx?year=2024&table=" + Q("学校概况");
                // Four cells, starting with 序号, for the 学校概况 template.
                byte[] schoolFile = Workbook("学校概况", new[] { "1", "新学校", "公办", "1990" });
                c.Get(school);
                // With a row already present, the add button is hidden for 学校概况.
                Assert.Matches("name=\"addBtn\"[^>]*style=\"display:none\"", c.Html);
                c.PostBackFile(school, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "school.xls", schoolFile);
                Assert.Contains("该表已经存在数据,请进行修改!", c.Html);
                c.Get(school);
                c.PostBackFile(school, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "school.xls", schoolFile);
                Assert.Contains("该表已经存在数据!", c.Html);
                // Neither the append nor the overwrite added or replaced anything, so 2024 still
                // has just the other collector's row.
                Assert.Equal(1, Count("select count(*) from 学校概况 where 学年 = '2024'"));
            }
            finally
            {
                site.Collect(false);
                site.Sql("delete from 学校概况 where 录入人 = '" + other + "'");
            }
        }

        [Fact]
        public void DataListExportsTheRowsAndTheTemplateZip()
        {
            int user = AddCollector("dc_export");
            AddTraining(user, "2024", "导出的项目", "企业培训", 42);
            var c = site.Client().SignIn("dc_export", "123456");
            string list = "/student/datalist.aspx?year=2024&table=" + Q("培训项目");
            c.Get(list);
            // btnAll0 returns the workbook directly instead of a page, named after the form's code
            // A2-1.
            c.PostBack(list, new Dictionary<string, string> { { "btnAll0", "导出Excel" } });
            Assert.Contains("filename=A2-1.xls", string.Join(";", c.Last.Content.Headers.GetValues("Content-Disposition")));
            var wb = new HSSFWorkbook(new MemoryStream(Body(c)));
            // Row index 2 is the first data row, as in Workbook. Cell 1 holds 项目名称 and cell 3
            // holds 培训人数.
            IRow row = wb.GetSheet("培训项目").GetRow(2);
            Assert.Equal("导出的项目", row.GetCell(1).ToString());
            Assert.Equal("42", row.GetCell(3).ToString());
            // No row at index 3, so only the collector's single row was exported.
            Assert.Null(wb.GetSheet("培训项目").GetRow(3));

            c.Get(list);
            c.PostBack(list, new Dictionary<string, string> { { "Button2", "下载模板" } });
            // 下载模板 returns a zip rather than a single workbook.
            Assert.Equal("application/x-zip-compressed", c.Last.Content.Headers.ContentType.MediaType);
            var names = new List<string>();
            using (var zip = new ZipInputStream(new MemoryStream(Body(c))))
            {
                ZipEntry e;
                while ((e = zip.GetNextEntry()) != null) names.Add(e.Name);
            }
            // The zip holds exactly one entry, named from the form's code and name.
            Assert.Equal(new[] { "A2-1 培训项目.xls" }, names);
        }

        [Fact]
        public void PermissionListMXListsImportsAndExportsTheUsersRows()
        {
            int user = AddCollector("dc_mx");
            AddTraining(user, "2024", "明细的项目", "社会培训", 6);
            site.Collect(true);
            try
            {
                var c = site.Client().SignIn("dc_mx", "123456");
                string list = "/student/PermissionListMX.aspx?year=2024&table=" + Q("培训项目");
                c.Get(list);
                Assert.Contains(">明细的项目</span>", c.Html);
                // The page links to the rejected-rows list under error/ for the same year.
                Assert.Contains("error/PermissionListMX.aspx?year=2024", c.Html);
                c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "mx.xls",
                    Workbook("培训项目", new[] { "1", "明细导入的项目", "企业培训", "7", "吴十" }));
                Assert.Contains("导入成功", c.Html);
                // A successful import here also emits SaveCallBack in the page.
                Assert.Contains("SaveCallBack", c.Html);
                Assert.Equal("明细导入的项目", site.Sql("select 项目名称 from 培训项目 where 录入人 = '" + user + "'").Rows[0][0]);
                // an overwrite whose first row the database refuses (a name that must be unique among 唯一负责人's projects) fails and replaces nothing
                site.Sql("insert into 培训项目 (学校代码, 学年, 录入人, 项目名称, 负责人) values ('10000', '2024', '0', N'别人的明细项目', N'唯一负责人')");
                site.Sql("create unique index 培训项目_项目名称 on 培训项目 (项目名称) where 负责人 = N'唯一负责人'");
                c.Get(list);
                c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "taken.xls",
                    Workbook("培训项目", new[] { "1", "别人的明细项目", "企业培训", "7", "唯一负责人" }));
                // On this page, the refused overwrite names the file row that failed, counting
                // data rows from 1.
                Assert.Contains("导入失败!请检查文件第1行数据是否正确", c.Html);
                // The row saved by the earlier overwrite survives the failed one.
                Assert.Equal("明细导入的项目", site.Sql("select 项目名称 from 培训项目 where 录入人 = '" + user + "'").Rows[0][0]);

                c.Get(list);
                Assert.Contains(">明细导入的项目</span>", c.Html);
                c.PostBack(list, new Dictionary<string, string> { { "btnAll0", "导出Excel" } });
                var wb = new HSSFWorkbook(new MemoryStream(Body(c)));
                Assert.Equal("明细导入的项目", wb.GetSheet("培训项目").GetRow(2).GetCell(1).ToString());

                c.Get(list);
                // Overwrite with no file attached is refused.
                c.PostBack(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } });
                Assert.Contains("请上传正确Excel表", c.Html);
            }
            finally { site.Collect(false); site.Sql("drop index 培训项目_项目名称 on 培训项目"); }
        }

        [Fact]
        public void PermissionListMXCopiesAndDeletesTheRowThatIsPicked()
        {
            int user = AddCollector("dc_pick");
            AddTraining(user, "2024", "点选项目一", "社会培训", 4);
            AddTraining(user, "2024", "点选项目二", "企业培训", 5);
            site.Collect(true);
            try
            {
                var c = site.Client().SignIn("dc_pick", "123456");
                c.Get("/student/PermissionListMX.aspx?year=2024&table=" + Q("培训项目"));
                // This page has no selectbox checkboxes, so the rows are identified by the id
                // attribute of each tr.
                Assert.DoesNotContain("name=\"selectbox\"", c.Html);
                // Captures the digits in the id of the tr whose cells contain the named span. The
                // tempered (?:(?!</tr>).)* stops the match from running into the next row, and
                // Singleline lets it cross newlines. When nothing matches, the empty group value
                // "" is returned.
                Func<string, string> rowId = name => Regex.Match(c.Html, "<tr[^>]*id='(\\d+)'[^>]*>(?:(?!</tr>).)*>" + name + "</span>", RegexOptions.Singleline).Groups[1].Value;
                string first = rowId("点选项目一"), second = rowId("点选项目二");
                // Checks the lookup found the first row; an empty id would make the copy URL below
                // meaningless.
                Assert.NotEqual("", first);

                // flag=add with copy=1 opens the add form prefilled from the picked row, and
                // saving it inserts a new row instead of updating that one.
                string copy = "/student/DA_InfoCollect.aspx?year=2024&table=" + Q("培训项目") + "&id=" + first + "&url=PermissionListMX.aspx&flag=add&copy=1";
                Assert.Contains("value=\"点选项目一\"", c.Get(copy));
                c.PostBack(copy, new Dictionary<string, string> { { "项目名称", "点选项目一" }, { "培训类型", "社会培训" }, { "培训人数", "4" }, { "负责人", "张三" }, { "bt_save", "保存" } });
                // The original and the copy share the name, so two rows match.
                Assert.Equal(2, Count("select count(*) from 培训项目 where 项目名称 = N'点选项目一' and 录入人 = '" + user + "'"));

                Assert.Contains("\"d\":\"" + second + "\"", DelData(c, "/student/PermissionListMX.aspx", "培训项目", second));
                Assert.Equal(0, Count("select count(*) from 培训项目 where 序号 = " + second));
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void ErrorListShowsTheRejectedRowsWithTheirFixesAndDeletesThem()
        {
            int user = AddCollector("dc_error");
            // 培训项目_Lin rows carry their reasons in Yanzheng. The collector also gets one normal
            // row that the error list must not show.
            site.Sql("insert into 培训项目_Lin (学校代码, 学年, 录入人, 项目名称, 培训类型, 培训人数, Yanzheng) values ('10000', '2024', '" + user + "', N'', N'社会培训', '3', N'项目名称不能为空;')");
            site.Sql("insert into 培训项目_Lin (学校代码, 学年, 录入人, 项目名称, 培训类型, 培训人数, Yanzheng) values ('10000', '2024', '" + user + "', N'错的项目二', N'错类型', '4', N'培训类型的值不在下拉选项中;')");
            AddTraining(user, "2024", "正常的项目", "社会培训", 5);
            // The smaller 序号 is the first rejected row, the one with the empty name. Pages address
            // Lin rows by this id with the "_Lin" suffix.
            string id = site.Sql("select min(序号) from 培训项目_Lin where 录入人 = '" + user + "'").Rows[0][0].ToString();
            site.Collect(true);
            try
            {
                var c = site.Client().SignIn("dc_error", "123456");
                string list = "/student/error/PermissionListMX.aspx?year=2024&table=" + Q("培训项目");
                c.Get(list);
                Assert.Contains("项目名称不能为空", c.Html);
                Assert.Contains(">错的项目二</span>", c.Html);
                Assert.DoesNotContain("正常的项目", c.Html);
                // The page writes this link with the table name unescaped and a doubled "&&", so
                // the expected text is kept exactly as the page renders it.
                string fix = "../DA_InfoCollect.aspx?year=2024&table=培训项目&id=" + id + "_Lin&url=PermissionListMX.aspx&&flag=update";
                Assert.Contains(fix, c.Html);
                Assert.Contains("ondelete('" + id + "_Lin')", c.Html);

                // The "_Lin" suffix makes the form load and save the row in 培训项目_Lin rather than
                // in 培训项目.
                string form = "/student/DA_InfoCollect.aspx?year=2024&table=" + Q("培训项目") + "&id=" + id + "_Lin&url=PermissionListMX.aspx&flag=update";
                c.Get(form);
                Assert.Contains("value=\"3\"", c.Html);
                c.PostBack(form, new Dictionary<string, string> { { "项目名称", "补上的名称" }, { "培训类型", "社会培训" }, { "培训人数", "3" }, { "负责人", "" } });
                // The update changed the row in 培训项目_Lin; nothing was moved into 培训项目.
                Assert.Equal("补上的名称", site.Sql("select 项目名称 from 培训项目_Lin where 序号 = " + id).Rows[0][0]);

                c.Get(list);
                c.PostBack(list, new Dictionary<string, string> { { "btnAll0", "导出Excel" } });
                var wb = new HSSFWorkbook(new MemoryStream(Body(c)));
                // The export lists the rejected rows in 序号 order from row index 2: the fixed name
                // first, then 错的项目二.
                Assert.Equal("补上的名称", wb.GetSheet("培训项目").GetRow(2).GetCell(1).ToString());
                Assert.Equal("错的项目二", wb.GetSheet("培训项目").GetRow(3).GetCell(1).ToString());

                // Deleting by "id_Lin" returns the bare id, and one Lin row remains.
                Assert.Contains("\"d\":\"" + id + "\"", DelData(c, "/student/error/PermissionListMX.aspx", "培训项目", id + "_Lin"));
                Assert.Equal(1, Count("select count(*) from 培训项目_Lin where 录入人 = '" + user + "'"));
                c.Get(list);
                // 全部删除 on the error list clears only 培训项目_Lin, and the collector's normal row
                // survives.
                c.PostBack(list, new Dictionary<string, string> { { "DelAllBtn", "全部删除" } });
                Assert.Equal(0, Count("select count(*) from 培训项目_Lin where 录入人 = '" + user + "'"));
                Assert.Equal(1, Count("select count(*) from 培训项目 where 录入人 = '" + user + "'"));
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void DefaultRendersTheRowsReadOnlyWithTheStatisticsRow()
        {
            // The page is read-only, and its statistics row sums 1 + 2 + 3 = 6.
            int user = AddCollector("dc_default");
            for (int i = 1; i <= 3; i++) AddTraining(user, "2024", "浏览项目" + i.ToString("00"), "社会培训", i);
            var c = site.Client().SignIn("dc_default", "123456");
            c.Get("/student/Default.aspx?year=2024&table=" + Q("培训项目"));
            Assert.Contains("<span id=\"tableNameLable\">培训项目</span>", c.Html);
            Assert.Contains("> 统计</td>", c.Html);
            Assert.Contains(">6</span>", c.Html);
            for (int i = 1; i <= 3; i++) Assert.Contains(">浏览项目0" + i + "</span>", c.Html);
            // The add and delete-all buttons are rendered but hidden with inline style.
            Assert.Matches("name=\"addBtn\"[^>]*style=\"display:none\"", c.Html);
            Assert.Matches("name=\"DelAllBtn\"[^>]*style=\"display:none\"", c.Html);

            // Thirteen more rows with count 0 bring the total to 16. Row 16 is still shown, where
            // datalist.aspx stops its first page at 15.
            for (int i = 4; i <= 16; i++) AddTraining(user, "2024", "浏览项目" + i.ToString("00"), "社会培训", 0);
            Assert.Contains(">浏览项目16</span>", c.Get("/student/Default.aspx?year=2024&table=" + Q("培训项目")));
        }

        [Fact]
        public void TemplateFormRendersTheSeededTypesFormWithItsRow()
        {
            AddCollector("dc_template");
            // An extra TypesForm entry points at a template page that does not exist.
            site.Sql("insert into TypesForm (TypesID, TableName, FormName, Url, OrderNo) values (0, N'培训项目', N'没有页面的表单', N'Template/没有的页面.html', 2)");
            // The seeded TypesForm entry for 培训项目 is the form this test renders.
            string formID = site.Sql("select ID from TypesForm where FormName = N'培训项目'").Rows[0][0].ToString();
            string missing = site.Sql("select ID from TypesForm where FormName = N'没有页面的表单'").Rows[0][0].ToString();
            // The row belongs to user 0, not to the signed-in collector, and it is still shown by
            // DataID.
            AddTraining(0, "2024", "模板表单的项目", "企业培训", 1);
            string id = site.Sql("select 序号 from 培训项目 where 项目名称 = N'模板表单的项目'").Rows[0][0].ToString();

            var c = site.Client().SignIn("dc_template", "123456");
            c.Get("/TemplateForm.aspx?TypesFormID=" + formID + "&OperateType=View&DataID=" + id);
            Assert.Contains("<form", c.Html);
            // View mode marks every field readonly, selects the stored option and hides the save
            // button.
            Assert.Contains("value=\"模板表单的项目\" name=\"项目名称\" readonly=\"readonly\"", c.Html);
            Assert.Contains("value=\"张三\" name=\"负责人\" readonly=\"readonly\"", c.Html);
            Assert.Contains("<option selected=\"selected\" value=\"企业培训\">", c.Html);
            Assert.Contains("name=\"_C_bt_save\" style=\"display:none\"", c.Html);
            // Add mode renders empty, editable inputs and a visible bt_save.
            c.Get("/TemplateForm.aspx?TypesFormID=" + formID + "&OperateType=Add");
            Assert.Contains("<input id=\"_C_项目名称\" type=\"text\" value=\"\" name=\"项目名称\"/>", c.Html);
            Assert.Contains("<option  value=\"社会培训\">社会培训</option>", c.Html);
            Assert.Contains("name=\"bt_save\"", c.Html);
            // An ID with no TypesForm row yields an empty body.
            Assert.Equal("", c.Get("/TemplateForm.aspx?TypesFormID=-5&OperateType=Add").Trim());
            // An existing entry whose static page is missing yields the 静态页面不存在 message.
            Assert.Contains("静态页面不存在！！！", c.Get("/TemplateForm.aspx?TypesFormID=" + missing + "&OperateType=Add"));
        }
    }
}
