/*
 * Tests the administrator's data-check, statistics and form-definition pages of the site through a
 * signed-in client, against a database that each test first seeds with SQL. Row, FormID and InYear
 * write the seed data. Value, Cells and Tight pull the figures out of the HTML or Excel answers.
 * Most pages read only the rows of the current school year, so a test either writes its rows under
 * the year '2024', to which InYear always resets 当前学校.CurrentYear, or runs its requests inside
 * InYear with its own year. A test that adds rules, statistics SQL or a year change that later
 * tests would see removes it again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>The checks of the collected data against the base data, the statistics over it, and the definition of the data forms.</summary>
    [Collection("site")]
    public class ChecksTests
    {
        /// <summary>
        /// The fixture shared by every class in the "site" xUnit collection, which keeps these
        /// tests from running in parallel with the others that change the same database.
        /// </summary>
        readonly SiteFixture site;
        public ChecksTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Turns a flat list of alternating names and values into form fields, e.g. V("a", "1",
        /// "b", "2") gives {a: 1, b: 2}. A repeated name keeps its last value, and an odd-length
        /// list throws on its last name.
        /// </summary>
        static Dictionary<string, string> V(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>
        /// Every test works as the administrator, through a fresh client that has signed in.
        /// </summary>
        SiteClient Admin() { return site.Client().SignIn("admin", "123456"); }

        /// <summary>Runs the body with 当前学校.CurrentYear set to year (the statistics read the current year's rows only).</summary>
        void InYear(string year, Action body)
        {
            // Changes the year for every row of 当前学校, so each page the body requests computes over
            // that year's rows only.
            site.Sql("update 当前学校 set CurrentYear = @y", new SqlParameter("@y", year));
            try { body(); }
            finally { site.Sql("update 当前学校 set CurrentYear = '2024'"); }
        }

        /// <summary>Inserts a row of the current school into a form table: the columns and their values, the year first.</summary>
        void Row(string table, string year, params object[] kv)
        {
            var cols = new StringBuilder("学校代码, 学年");
            // '10000' is the school code the rows are written under, and @p0 always carries the
            // year.
            var vals = new StringBuilder("'10000', @p0");
            var ps = new List<SqlParameter> { new SqlParameter("@p0", year) };
            for (int i = 0; i < kv.Length; i += 2)
            {
                cols.Append(", " + kv[i]);
                // Parameter names follow the key index plus one, so the values take @p1, @p3, @p5
                // and so on. For example, Row("t", "2031", "a", "x", "b", 5) builds columns "学校代码,
                // 学年, a, b" and values "'10000', @p0, @p1, @p3".
                vals.Append(", @p" + (i + 1));
                ps.Add(new SqlParameter("@p" + (i + 1), kv[i + 1]));
            }
            // Table and column names are put into the SQL text as given, so only the values go in
            // as parameters.
            site.Sql("insert into " + table + " (" + cols + ") values (" + vals + ")", ps.ToArray());
        }

        /// <summary>The value the report shows beside a label (a table row label | value).</summary>
        static string Value(string html, string label)
        {
            // Expects the label cell right before the value cell, with an optional span around the
            // value. The value is captured up to the next '<', and the first match on the page
            // wins.
            var m = Regex.Match(html, "<td>" + Regex.Escape(label) + "</td><td>(?:<span[^>]*>)?([^<]*)(?:</span>)?</td>");
            Assert.True(m.Success, "no " + label);
            return m.Groups[1].Value;
        }

        static string Cells(SiteClient c)
        {
            // Fails early if the postback answered with a page instead of an .xls file.
            Assert.Equal("application/vnd.ms-excel", c.Last.Content.Headers.ContentType.MediaType);
            // Reads the whole answer into memory as an HSSF (.xls) workbook and looks only at its
            // first sheet.
            ISheet sheet = new HSSFWorkbook(new MemoryStream(c.Last.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0);
            var text = new StringBuilder();
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                // Rows the sheet never defined come back as null and are skipped, so the text
                // holds defined rows only, each ended by a newline and each cell ended by '|'.
                if (row == null) continue;
                foreach (ICell cell in row) text.Append(cell.ToString()).Append('|');
                text.Append('\n');
            }
            return text.ToString();
        }

        /// <summary>The page without the white space between tags.</summary>
        static string Tight(string html) { return Regex.Replace(html, ">\\s+<", "><"); }

        /// <summary>
        /// Creates a real table named by the argument and registers it in DA_FormInfo, with the
        /// display name equal to the table name and 表单说明 set to '原说明', then returns the new ID. The
        /// ID is read back by 表单名称, so a name already registered would give the first matching row.
        /// </summary>
        int FormID(string table)
        {
            // The table has exactly six columns; the refusal test below counts them to prove no
            // column was added.
            site.Sql("create table [" + table + "] (序号 int identity(1,1) primary key, 学校代码 nvarchar(20), 学年 nvarchar(10), 录入人 nvarchar(50), 二级院系 nvarchar(50), 名称 nvarchar(50))");
            site.Sql("insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, 表单说明, orderno) values (@t, '9.9', @t, N'原说明', 99)", new SqlParameter("@t", table));
            return Convert.ToInt32(site.Sql("select ID from DA_FormInfo where 表单名称 = @t", new SqlParameter("@t", table)).Rows[0][0]);
        }

        [Fact]
        public void AdministratorsMenuLinksTheCheckStatisticsAndFormPages()
        {
            // The administrator's left menu must link each page under test into the mainFrame
            // target.
            string left = Admin().Get("/teacher/left.aspx");
            foreach (var url in new[] { "/teacher/anlifxi.aspx?anli=1", "/teacher/relationaldata.aspx", "/teacher/datadetection.aspx", "/teacher/notbaseinfo.aspx",
                "/jiance1.aspx", "/teacher/coursesettingtable.aspx", "/teacher/nolessioncheck.aspx", "/teacher/CountSql.aspx", "/teacher/FormsManage.aspx" })
                Assert.Contains("href=\"" + url + "\" target=\"mainFrame\"", left);
        }

        [Fact]
        public void AnlifxiReportsEachSectionFromTheCollectedTables()
        {
            // Every row below is written under 2031, and InYear makes that the current year, so
            // rows left by other tests do not change the figures.
            const string y = "2031";
            Row("在校生信息表", y, "学籍状态", "在读", "学习形式", "全日制", "层次", "高职", "入学起点", "高中起点");
            Row("在校生信息表", y, "学籍状态", "在读", "学习形式", "全日制", "层次", "高职", "入学起点", "中职起点");
            Row("在校生信息表", y, "学籍状态", "在读", "学习形式", "全日制", "层次", "高职", "入学起点", "其他");
            Row("在校生信息表", y, "学籍状态", "在读", "学习形式", "非全日制", "层次", "高职", "入学起点", "其他");
            Row("校内专任教师基本情况", y, "教工号", "an01", "性别", "男", "出生年月", "2000-05", "学历", "硕士研究生", "学位", "硕士", "专业技术职务等级", "副高级", "双师素质", "是");
            Row("校内专任教师基本情况", y, "教工号", "an02", "性别", "女", "出生年月", "1980-05", "学历", "大学", "学位", "学士", "专业技术职务等级", "中级", "双师素质", "否");
            Row("校外兼职教师基本情况", y, "姓名", "an外聘", "性别", "男", "出生年月", "1965-01", "专业技术职务等级", "初级");
            Row("校内专任教师授课情况", y, "教工号", "an01", "课程代码", "an课1", "课程类型", "A类（纯理论课）", "课程属性", "公共基础课", "教学工作量", 64, "周学时", 4);
            Row("基本办学条件", y, "教学行政用房面积", 1000, "普通教室面积", 250);
            Row("经费收入基本信息", y, "学费收入", 300, "财政经常性补助收入", 700);
            Row("开设专业", y, "专业代码", "an610201", "专业名称", "an计算机", "是否招生", "是");
            Row("开设专业", y, "专业代码", "an610205", "专业名称", "an软件", "是否招生", "否");
            Row("学校领导", y, "姓名", "an校长", "听课次数", 10);
            Row("学校领导", y, "姓名", "an书记", "听课次数", 20);
            Row("校企合作", y, "企业名称", "an企业", "合作专业代码", "an610201", "订单培养人数", 3);
            Row("教学与学生管理文件", y, "文件名称", "an文件一");
            Row("教学与学生管理文件", y, "文件名称", "an文件二");
            Row("应届毕业生信息表", y, "姓名", "an毕业一", "招生类型", "3加2", "是否就业", "是");
            Row("应届毕业生信息表", y, "姓名", "an毕业二", "招生类型", "其他", "是否就业", "否");
            Row("课程设置", y, "专业代码", "an610201", "专业名称", "an计算机", "课程代码", "an课1", "课程类型", "A类（纯理论课）", "课程属性", "公共基础课", "课时数", 60);
            Row("课程设置", y, "专业代码", "an610201", "专业名称", "an计算机", "课程代码", "an课2", "课程类型", "C类（纯实践课）", "课程属性", "专业课", "课时数", 40);
            // Links staff number an01 to the administrative major that the teacher section is
            // expected to list.
            site.Sql("insert into 人员基本情况信息表 (教工号, 姓名, 行政所属专业代码主要, 行政所属专业名称主要) values ('an01', N'an教师', 'an610201', N'an行政专业')");
            InYear(y, () =>
            {
                var c = Admin();
                string html = c.Get("/teacher/anlifxi.aspx?anli=6&pageIndex=1&year=" + y);
                Assert.Matches("id=\"div6\" style=\"diplay:block\"", html);
                Assert.Matches("id=\"div1\" style=\"display:none\"", html);
                // The expected figures follow from the rows above. For example, 250 / 1000 gives
                // 比例1 25, 1000 / 3.3 ≈ 303.03 gives 生均教学行政用房, 300 / (300 + 700) gives 学费收入比例 30,
                // one of two majors enrolling gives 50, and (10 + 20) / 2 gives 15 for the
                // leaders.
                Assert.Equal("3.3", Value(html, "折合在校生数"));                          // 学校概况
                Assert.Equal("33.33", Value(html, "学生情况其中高中起点比例"));
                Assert.Equal("25", Value(html, "比例1"));                                 // 基本办学条件
                Assert.Equal("303.03", Value(html, "生均教学行政用房"));
                Assert.Equal("1000", Value(html, "学校总收入中的学校总收入"));             // 经费收支
                Assert.Equal("30", Value(html, "学费收入比例"));
                Assert.Equal("50", Value(html, "招生专业比例"));                           // 办学目标与定位
                Assert.Equal("1.5", Value(html, "专业生均数"));
                Assert.Equal("15", Value(html, "校领导听课的平均数"));                     // 领导与作用
                Assert.Equal("1", Value(html, "611_男总数"));                              // 师资和队伍
                // Two of the three teachers written above are male, which gives 66.67, and one of
                // the two full-time teachers is 双师素质, which gives the 50 below.
                Assert.Equal("66.67", Value(html, "性别结构_男比例"));
                Assert.Equal("1", Value(html, "611_35以下总和"));
                Assert.Equal("1", Value(html, "631_61以上总和"));
                Assert.Equal("50", Value(html, "双师素质教师占专任教师的比例"));
                Assert.Equal("2.5", Value(html, "折算总数"));
                Assert.Equal("32", Value(html, "611_平均教学工作量"));
                Assert.Contains("<td>an行政专业</td>", html);
                Assert.Equal("100", Value(html, "合作企业订单培养人数占全日制高职在校生人数比例")); // 校企合作
                Assert.Equal("2", Value(html, "已制定的文件总数"));                       // 教学管理
                Assert.Equal("2", Value(html, "开设课程总数"));                           // 专业与课程建设
                // The major's course row and the total row are matched as whole runs of cells, so
                // an extra or a missing cell fails the test.
                Assert.Matches("<td>an610201</td><td>an计算机</td><td></td><td></td><td>100</td><td>60</td><td>60</td>", html);
                Assert.Contains("<td>合计</td><td></td><td></td><td></td><td>100</td><td>60</td>", html);
                // One of the two graduates is employed, which gives 50.
                Assert.Equal("50", Value(html, "就业比例"));                              // 社会评价
                Assert.Equal("100", Value(html, "3加2比例"));
                Assert.Equal("50", Value(html, "公式一"));                                // 适应社会需求能力
                Assert.Equal("2", Value(html, "总课程数"));

                // The back button answers with a 302 redirect to Data_Search.aspx, carrying the
                // same pageIndex and year.
                c.PostBack("/teacher/anlifxi.aspx?anli=6&pageIndex=1&year=" + y, V("goBackBtn", "返回"));
                Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
                Assert.EndsWith("Data_Search.aspx?pageIndex=1&year=" + y, c.Last.Headers.Location.OriginalString);
            });
        }

        [Fact]
        public void RelationalDataSummarisesMajorsStudentsAndFunding()
        {
            const string y = "2032";
            // Two majors with one enrolling, one full-time student and income of 120 + 80 make the
            // 2, 1, 1 and 200 the page is expected to show.
            Row("开设专业", y, "专业代码", "rd01", "是否招生", "是", "是否新增", "是");
            Row("开设专业", y, "专业代码", "rd02", "是否招生", "否");
            Row("在校生信息表", y, "学籍状态", "在读", "学习形式", "全日制", "层次", "高职");
            Row("经费收入基本信息", y, "学费收入", 120, "财政经常性补助收入", 80);
            InYear(y, () =>
            {
                string html = Admin().Get("/teacher/relationaldata.aspx");
                Assert.Contains("<td style='font-size:14px;'>开设专业数</td><td>2</td>", html);
                Assert.Contains("<td style='font-size:14px;'>招生专业数</td><td>1</td>", html);
                Assert.Contains("<td style='font-size:14px;'>全日制高职在校生数</td><td>1</td>", html);
                Assert.Contains("<td style='font-size:14px;'>学校总收入</td><td>200</td>", html);
            });
        }

        [Fact]
        public void CourseSettingTableListsAndExportsTheCoursesNotYetSet()
        {
            // Both catalogue courses belong to major 610201, but only cs01 is placed in 课程设置 for
            // the current year, so only cs02 should be listed as not yet set.
            site.Sql("insert into DA_LessionInfo (课程代码, 课程名称, 所属专业代码) values ('cs01', N'cs已设课程', '610201'), ('cs02', N'cs未设课程', '610201')");
            Row("课程设置", "2024", "专业代码", "610201", "课程代码", "cs01", "课程名称", "cs已设课程");
            var c = Admin();
            c.Get("/teacher/coursesettingtable.aspx");
            Assert.Contains(">cs未设课程</td>", c.Html);
            Assert.DoesNotContain(">cs已设课程</td>", c.Html);
            // With courses to list, the zwsj block stays hidden.
            Assert.Contains("id=\"zwsj\" style=\"display:none;\"", c.Html);
            // The export is a postback of the same page, and its workbook must hold the same
            // selection as the listing.
            c.PostBack("/teacher/coursesettingtable.aspx", V("btnUpload", "导出Excel"));
            string cells = Cells(c);
            Assert.Contains("cs未设课程", cells);
            Assert.DoesNotContain("cs已设课程", cells);
        }

        [Fact]
        public void NoLessionCheckListsAndExportsTheCoursesNoTeachingTableUses()
        {
            // A course counts as used if it is in either teaching table, so only nl03, which
            // neither table names, should be listed.
            site.Sql("insert into DA_LessionInfo (课程代码, 课程名称) values ('nl01', N'nl专任课'), ('nl02', N'nl兼课课'), ('nl03', N'nl未开课')");
            Row("校内专任教师授课情况", "2024", "课程代码", "nl01");
            Row("校外兼课教师授课情况", "2024", "课程代码", "nl02");
            var c = Admin();
            c.Get("/teacher/nolessioncheck.aspx");
            Assert.Contains(">nl未开课</td>", c.Html);
            Assert.DoesNotContain(">nl专任课</td>", c.Html);
            Assert.DoesNotContain(">nl兼课课</td>", c.Html);
            c.PostBack("/teacher/nolessioncheck.aspx", V("btnUpload", "导出Excel"));
            Assert.Contains("nl未开课", Cells(c));
        }

        [Fact]
        public void NotBaseInfoRunsEachStoredRuleAndShowsTheRowsItFinds()
        {
            // nb_ok is in 人员基本情况信息表 and nb_x1 is not, which makes the built-in staff-number check
            // flag only nb_x1.
            site.Sql("insert into 人员基本情况信息表 (教工号, 姓名) values ('nb_ok', N'nb在册')");
            Row("校内专任教师基本情况", "2024", "教工号", "nb_ok", "姓名", "nb在册");
            Row("校内专任教师基本情况", "2024", "教工号", "nb_x1", "姓名", "nb不在册");
            // This rule selects from a table that does not exist, yet the page must still show its
            // message and go on to the other rules.
            site.Sql("insert into ErrorSql (tableName, Sqls, message) values (N'培训项目', N'select 项目名称 from 没有的表', N'nb坏规则')");
            // A working custom rule: the page heads the result with the rule's message, and the
            // selected columns become table headers above the found rows.
            site.Sql("insert into ErrorSql (tableName, Sqls, message) values (N'培训项目', N'select 序号, 项目名称 from 培训项目 where 项目名称 = N''nb规则项目''', N'nb自定规则')");
            Row("培训项目", "2024", "项目名称", "nb规则项目");
            try
            {
                string html = Admin().Get("/teacher/notbaseinfo.aspx");
                Assert.Contains("校内专任教师基本情况  错误信息：教工号不在人员基本情况信息表中", html);
                Assert.Contains(">nb_x1</td>", html);
                Assert.DoesNotContain(">nb_ok</td>", html);
                Assert.Contains("培训项目  错误信息：nb坏规则", html);
                // Newlines are removed because '.' in the pattern does not match a line break.
                Assert.Matches("培训项目  错误信息：nb自定规则.*<th[^>]*>项目名称</th>.*>nb规则项目</td>", html.Replace("\n", ""));
            }
            finally { site.Sql("delete from ErrorSql where message like N'nb%'"); }
        }

        [Fact]
        public void Jiance1ListsPagesAndExportsTheStaffNumbersNotInTheBaseData()
        {
            site.Sql("insert into 人员基本情况信息表 (教工号, 姓名) values ('jc_ok', N'jc在册')");
            // jc_ok is in the base data and jc_x1 is not. The rows sit in two different staff
            // tables, so both tables are expected to be checked.
            Row("校内兼课人员基本情况", "2024", "教工号", "jc_ok", "姓名", "jc在册");
            Row("校内专任教师基本情况", "2024", "教工号", "jc_x1", "姓名", "jc不在册");
            var c = Admin();
            c.Get("/jiance1.aspx");
            Assert.Contains("<td>jc_x1</td>", c.Html);
            Assert.DoesNotContain("<td>jc_ok</td>", c.Html);
            // The getlist command pages the same list as JSON; a page far past the end answers an
            // empty array rather than an error.
            Assert.Contains("\"教工号\":\"jc_x1\"", c.Ajax("/jiance1.aspx", V("flag", "getlist", "pageindex", "1")));
            Assert.Equal("[]", c.Ajax("/jiance1.aspx", V("flag", "getlist", "pageindex", "1000")));
            // The page is loaded again right before the postback, as in the other export tests,
            // since the Ajax calls in between are not page loads.
            c.Get("/jiance1.aspx");
            c.PostBack("/jiance1.aspx", V("btnUpload", "导出Excel"));
            string cells = Cells(c);
            Assert.Contains("jc_x1", cells);
            Assert.DoesNotContain("jc_ok", cells);
        }

        [Fact]
        public void DataDetectionAnswersItsAjaxCommand()
        {
            var c = Admin();
            Assert.Contains("onclick=\"check()\"", c.Get("/teacher/datadetection.aspx"));
            // The check command answers a fixed JSON object with result "1".
            Assert.Equal("{\"result\":\"1\"}", c.Ajax("/teacher/datadetection.aspx", V("cmd", "check")));
        }

        [Fact]
        public void CountSqlShowsAndSavesTheStatisticsSqlOfEachTable()
        {
            // Table number 9.91 is picked so that the test's row can be found and deleted without
            // touching other rows.
            site.Sql("insert into 表值统计 (表编号, 统计sql) values ('9.91', N'select 1 as 旧统计')");
            try
            {
                var c = Admin();
                Assert.Contains("select 1 as 旧统计</textarea>", c.Get("/teacher/CountSql.aspx"));
                Assert.Contains("save('9.91', ", c.Html);
                // the page's script posts these three values alone
                Assert.Equal("true", c.Ajax("/teacher/CountSql.aspx", V("mod", "sql", "id", "9_91", "val", "select 2 as 新统计")));
                Assert.Equal("select 2 as 新统计", site.Sql("select 统计sql from 表值统计 where 表编号 = '9.91'").Rows[0][0]);
            }
            finally { site.Sql("delete from 表值统计 where 表编号 = '9.91'"); }
        }

        [Fact]
        public void FormsManageListsSearchesAndPagesTheForms()
        {
            // Seventeen forms share the prefix and have orderno 101 to 117, so they sort in name
            // order past the built-in forms.
            for (int i = 1; i <= 17; i++)
                site.Sql("insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, orderno) values (@n, 'fm', @n, @o)", new SqlParameter("@n", "fm列表表单" + i.ToString("00")), new SqlParameter("@o", 100 + i));
            var c = Admin();
            Assert.Contains(">学校概况</td>", c.Get("/teacher/FormsManage.aspx"));
            c.PostBack("/teacher/FormsManage.aspx", V("txtFromName", "fm列表", "seachBtn", "查询"));
            Assert.DoesNotContain(">学校概况</td>", c.Html);
            // The first page stops at the fifteenth form, so a page holds 15 rows and 17 matches
            // make 2 pages.
            Assert.Contains(">fm列表表单15</td>", c.Html);
            Assert.DoesNotContain(">fm列表表单16</td>", c.Html);
            Assert.Contains("/<span id=\"endPage\">2</span>", c.Html);
            // The next-page button is raised through __EVENTTARGET, and the search text is posted
            // again so the filter stays applied.
            c.PostBack("/teacher/FormsManage.aspx", V("txtFromName", "fm列表", "__EVENTTARGET", "btnNextPage", "__EVENTARGUMENT", ""));
            Assert.Contains(">fm列表表单16</td>", c.Html);
            // Edit links on the second page carry pageIndex=2, so the edit page can return to the
            // same page.
            Assert.Contains("pageIndex=2\">编辑</a>", c.Html);
            Assert.DoesNotContain(">fm列表表单15</td>", c.Html);
        }

        [Fact]
        public void FormsSavesTheDisplayNameAndDescriptionAndListsTheFields()
        {
            int id = FormID("fo字段表单");
            // The field maps to the table's nvarchar(50) column 名称, so the listing shows its type
            // and length from the table. display 'no' gives an unchecked box.
            site.Sql("insert into DA_FormField (FormID, 字段名称, 真实字段, display, template) values (" + id + ", N'fo显示的名称', N'名称', 'no', 'validate:number')");
            var c = Admin();
            string url = "/teacher/Forms.aspx?ID=" + id + "&pageIndex=1";
            c.Get(url);
            Assert.Contains("value=\"fo字段表单\"", c.Html);
            Assert.Contains("<td>fo显示的名称</td><td>名称</td><td>nvarchar</td><td>50</td><td><input type=\"checkbox\" disabled=\"disabled\" /></td>", Tight(c.Html));
            Assert.Contains("var initselect=[{'id':'6','value':'2'}]", c.Html);
            // Saving rewrites 软件显示表单名称 and 表单说明 of this form's DA_FormInfo row.
            c.PostBack(url, V("txtFormName", "fo新名称", "txtDescription", "fo新说明", "Button3", "保存"));
            Assert.Contains("alert('数据保存成功')", c.Html);
            var row = site.Sql("select 软件显示表单名称, 表单说明 from DA_FormInfo where ID = " + id).Rows[0];
            Assert.Equal("fo新名称", row[0]);
            Assert.Equal("fo新说明", row[1]);
            // The add-field button redirects to FormsAdd.aspx with the same ID and pageIndex.
            c.PostBack(url, V("Button1", "添加字段"));
            Assert.EndsWith("FormsAdd.aspx?ID=" + id + "&pageIndex=1", c.Last.Headers.Location.OriginalString);
        }

        [Fact]
        public void FormsRefusesAnEmptyNameOrAMissingForm()
        {
            int id = FormID("fo检查表单");
            var c = Admin();
            string url = "/teacher/Forms.aspx?ID=" + id + "&pageIndex=1";
            c.Get(url);
            // An empty name is refused with the failure alert.
            c.PostBack(url, V("txtFormName", "", "txtDescription", "fo空名说明", "Button3", "保存"));
            Assert.Contains("alert('数据保存失败!请查看错误软件日志')", c.Html);
            // Posting an ID that has no form row also fails. The checks below show that neither
            // post changed the existing row or created a new one.
            c.PostBack(url, V("txtFormID", "999999", "txtFormName", "fo没有的表单", "txtDescription", "", "Button3", "保存"));
            Assert.Contains("alert('数据保存失败!请查看错误软件日志')", c.Html);
            Assert.Equal("fo检查表单", site.Sql("select 软件显示表单名称 from DA_FormInfo where ID = " + id).Rows[0][0]);
            Assert.Equal(0, site.Sql("select * from DA_FormInfo where 软件显示表单名称 = N'fo没有的表单'").Rows.Count);
        }

        [Fact]
        public void FormsAddAddsAColumnAndItsSettingsToTheForm()
        {
            int id = FormID("fa字段表单");
            // The companion table with the _Lin suffix must get the new column as well as the form
            // table.
            site.Sql("create table [fa字段表单_Lin] (序号 int identity(1,1) primary key, 名称 nvarchar(50), Yanzheng nvarchar(max))");
            var c = Admin();
            string url = "/teacher/FormsAdd.aspx?ID=" + id + "&pageIndex=3";
            c.Get(url);
            // The checkbox value "on" is stored as display "yes". An empty length is allowed for
            // int.
            c.PostBack(url, V("txtField", "fa人数", "txtTrueField", "人数", "txtDateType", "int", "txtDataLength", "", "txtDataFormat", "validate:number",
                "txtIsShow", "on", "txtSN", "1", "txtNote", "fa备注", "SaveBtn", "保存"));
            // On success the page redirects back to Forms.aspx with the same ID and pageIndex 3.
            Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
            Assert.EndsWith("Forms.aspx?ID=" + id + "&pageIndex=3", c.Last.Headers.Location.OriginalString);
            // Inserting 12 into the new column proves it now exists in the form table.
            site.Sql("insert into [fa字段表单] (人数) values (12)");
            Assert.True(site.Sql("select * from [fa字段表单_Lin]").Columns.Contains("人数"));
            var f = site.Sql("select * from DA_FormField where FormID = " + id).Rows[0];
            Assert.Equal("fa人数", f["字段名称"]);
            Assert.Equal("yes", f["display"]);
            Assert.Equal("validate:number", f["template"]);
            string forms = c.Get("/teacher/Forms.aspx?ID=" + id + "&pageIndex=3");
            // An int column shows an empty length cell and a checked box for a displayed field.
            Assert.Contains("<td>fa人数</td><td>人数</td><td>int</td><td></td><td><input type=\"checkbox\" disabled=\"disabled\" checked=\"checked\" /></td>", Tight(forms));
            Assert.Contains("{'id':'7','value':'2'}", forms);
            Assert.Contains("<td>fa备注</td>", forms);
            // With sequence number 1, the new field's row comes before the first 名称 cell on the
            // page.
            Assert.True(forms.IndexOf("<td>fa人数</td>") < forms.IndexOf("<td>名称</td>"));
        }

        [Fact]
        public void FormsAddRefusesAnEmptyOrExistingColumnAWrongLengthAndAMissingForm()
        {
            int id = FormID("fa检查表单");
            var c = Admin();
            string url = "/teacher/FormsAdd.aspx?ID=" + id + "&pageIndex=1";
            // Each case is an empty real column name, a column the table already has (名称), or a
            // non-numeric length. The page reloads before each post.
            foreach (var field in new[] { new[] { "", "nvarchar", "" }, new[] { "名称", "nvarchar", "" }, new[] { "fa长度", "nvarchar", "abc" } })
            {
                c.Get(url);
                c.PostBack(url, V("txtField", "fa坏字段", "txtTrueField", field[0], "txtDateType", field[1], "txtDataLength", field[2], "SaveBtn", "保存"));
                // Even a refused field is answered with a redirect, so the status alone does not
                // tell success from refusal; the table checks below do.
                Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
            }
            c.Get("/teacher/FormsAdd.aspx?ID=999999&pageIndex=1");
            c.PostBack("/teacher/FormsAdd.aspx?ID=999999&pageIndex=1", V("txtField", "fa坏字段", "txtTrueField", "fa无表单", "txtDateType", "int", "SaveBtn", "保存"));
            Assert.Equal(0, site.Sql("select * from DA_FormField where 字段名称 = N'fa坏字段'").Rows.Count);
            var cols = site.Sql("select * from [fa检查表单]").Columns;
            // Still the six columns that FormID created, so no refused post altered the table.
            Assert.Equal(6, cols.Count);
        }

        [Fact]
        public void MathScoreEndpointServesAnEmptyAnswer()
        {
            var c = Admin();
            // The endpoint answers 200 with an empty body, apart from white space.
            Assert.Equal("", c.Get("/aspx/ajax/page/MathScore.aspx").Trim());
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
        }
    }
}
