/*
 * Builds throwaway data forms directly in the database and drives the staff and auditor pages over
 * them: the Data_Search dashboard, the Data_LookFor and error_Data_LookFor lists with their
 * imports, exports, deletes and audits, Data_Edit, transfer, and the filler search. The helpers
 * seed in order: AddForm makes the form table, its _Lin table for rows that failed import checks,
 * its DA_FormInfo row and a role; AddUser binds a user to that role; AddRow and AddErrorRow add
 * rows whose 录入人 is the user's ID. Assertions read the HTML by regex, Excel responses through
 * NPOI, and the database through Count. Tests that import or save turn collecting on with
 * site.Collect(true) and off again in finally.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>Staff and auditors on the collected data: the dashboard of forms, one form's rows and its error rows, the row form,
    /// the progress page between them, and the search for one filler's forms.</summary>
    [Collection("site")]
    public class ReviewTests
    {
        readonly SiteFixture site;
        public ReviewTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Table names go into query strings percent-encoded; where a page writes lower-case hex
        /// escapes, the asserts lower-case this result to match.
        /// </summary>
        static string Q(string s) { return Uri.EscapeDataString(s); }

        /// <summary>
        /// Count takes the first cell of the first row as a number, so its SQL must be a count(*)
        /// or another single value.
        /// </summary>
        int Count(string sql) { return Convert.ToInt32(site.Sql(sql).Rows[0][0]); }

        SiteClient Admin() { return site.Client().SignIn("admin", "123456"); }


        /// <summary>Creates the data form name: its table (名称 not null, 数量 int, the audit columns) and name_Lin, its DA_FormInfo row
        /// (编号 no, Sign sign, 表单类型 type; Excel columns 序号, 名称, 数量 from row 3) and a role (工作机构 name) that fills it; returns its ID.</summary>
        string AddForm(string name, string no, string sign, string type = "1")
        {
            // Besides 名称, which may not be null, and the int 数量, the table carries the columns the
            // pages fill in themselves and the three audit columns.
            site.Sql("create table [" + name + "] (序号 int identity(1,1) primary key, 学校代码 nvarchar(20), 学年 nvarchar(10), 录入人 nvarchar(50), 二级院系 nvarchar(50),"
                + " 名称 nvarchar(100) not null, 数量 int, 审核人 nvarchar(50), 审核状态 nvarchar(50), 审核类型 nvarchar(50))");
            // The _Lin twin keeps 数量 as text and the error in Yanzheng, so a row that failed the
            // import checks, such as a non-number quantity, can still be stored.
            site.Sql("create table [" + name + "_Lin] (序号 int identity(1,1) primary key, 学校代码 nvarchar(20), 学年 nvarchar(10), 录入人 nvarchar(50), 二级院系 nvarchar(50),"
                + " 名称 nvarchar(100), 数量 nvarchar(50), Yanzheng nvarchar(max))");
            // The form reads a sheet named like the table, from row 3 and column 1 over 3 columns,
            // with the same values for the second set. The bookkeeping and audit columns are
            // listed as ignored on import and export, and toexamine0 to toexamine4 start as '0' to
            // '4'.
            site.Sql("insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, tablename, SheelName, RowStartIndex, CellStartIndex, CellCount, RowStartIndex2, CellStartIndex2, CellCount2,"
                + " 表单类型, 行级管理, ExceRead, ExcelImport, 导入导出忽略列, 导入导出忽略列2, orderno, Sign, toexamine0, toexamine1, toexamine2, toexamine3, toexamine4)"
                + " values (@n, @no, @n, @n, @n, 3, 1, 3, 3, 1, 3, @t, '0', '1', '1', @ig, @ig, 90, @s, '0', '1', '2', '3', '4')",
                new SqlParameter("@n", name), new SqlParameter("@no", no), new SqlParameter("@t", type), new SqlParameter("@s", sign),
                new SqlParameter("@ig", "[学校代码],[学年],[录入人],[二级院系],[审核人],[审核状态],[审核类型]"));
            string id = site.Sql("select ID from DA_FormInfo where 表单名称 = @n", new SqlParameter("@n", name)).Rows[0][0].ToString();
            // The role's 工作机构 is the form name, which is how AddUser finds it, and its 内容 is the
            // form's ID.
            site.Sql("insert into DA_Authority (职务, 工作机构, 内容, 角色职责描述) values (N'填报员', @n, @id, N'')", new SqlParameter("@n", name), new SqlParameter("@id", id));
            return id;
        }

        /// <summary>An active user (password 123456, real name login + "名") of the type (3 collector, 4 auditor), in the role of the form named role
        /// when given; returns its UserID.</summary>
        string AddUser(string login, int type, string role, int auditLevel = 0, string dep = "", string erji = "")
        {
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserNo, TeamID, UserType, UserSate, DepName, ErJiYuanxi, AuditLevel)"
                + " values (@n, '14e1b600b1fd579f47433b88e8d85291', @u, '', 0, @t, 2, @d, @e, @a)",
                new SqlParameter("@n", login), new SqlParameter("@u", login + "名"), new SqlParameter("@t", type), new SqlParameter("@d", dep),
                new SqlParameter("@e", erji), new SqlParameter("@a", auditLevel));
            string id = site.Sql("select UserID from [User] where LoginName = @n", new SqlParameter("@n", login)).Rows[0][0].ToString();
            // With role null the user has no role, as the auditors below. Otherwise every
            // DA_Authority row whose 工作机构 is that name is granted.
            if (role != null)
                site.Sql("insert into DA_RoleConfig (教工编号, 角色) select " + id + ", 角色 from DA_Authority where 工作机构 = @n", new SqlParameter("@n", role));
            return id;
        }

        void AddRow(string table, string user, string name, int count, string erji = "", string year = "2024")
        {
            // Rows belong to school 10000; the year defaults to 2024 and can be set for a row of
            // another year.
            site.Sql("insert into [" + table + "] (学校代码, 学年, 录入人, 二级院系, 名称, 数量) values ('10000', @y, @u, @e, @n, @c)",
                new SqlParameter("@y", year), new SqlParameter("@u", user), new SqlParameter("@e", erji), new SqlParameter("@n", name), new SqlParameter("@c", count));
        }

        void AddErrorRow(string table, string user, string name, string error)
        {
            // The 数量 'x' is text that the main table's int column could not hold.
            site.Sql("insert into [" + table + "_Lin] (学校代码, 学年, 录入人, 名称, 数量, Yanzheng) values ('10000', '2024', @u, @n, 'x', @e)",
                new SqlParameter("@u", user), new SqlParameter("@n", name), new SqlParameter("@e", error));
        }

        /// <summary>The dashboard row of the form with this Sign.</summary>
        static string Row(string html, string sign)
        {
            // The match is lazy and spans lines, so it stops at the first </tr> after the row's
            // data-sign; a missing row fails the test with the Sign in the message.
            Match m = Regex.Match(html, "<tr class=\"[^\"]*\" data-sign=\"" + sign + "\">.*?</tr>", RegexOptions.Singleline);
            Assert.True(m.Success, "no row " + sign);
            return m.Value;
        }

        /// <summary>The text of the control whose id ends with the given id, within the row.</summary>
        static string Text(string row, string id)
        {
            // Controls in the repeater get ids such as repForm_ctl01_Label4, sometimes with a
            // further _N; the optional inner span is skipped, and group 3 is the text, or "" when
            // not found.
            return Regex.Match(row, "id=\"repForm_ctl\\d+_" + id + "(_\\d+)?\"[^>]*>(<span[^>]*>)?(.*?)</", RegexOptions.Singleline).Groups[3].Value;
        }

        /// <summary>An .xls with the sheet holding the rows from the third row on (序号, 名称, 数量).</summary>
        static byte[] Workbook(string sheetName, params string[][] rows)
        {
            var wb = new HSSFWorkbook();
            ISheet sheet = wb.CreateSheet(sheetName);
            // The header cell goes in row index 1 and the data from row index 2, which is the
            // third Excel row, matching RowStartIndex 3 in AddForm.
            sheet.CreateRow(1).CreateCell(0).SetCellValue("序号");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r + 2);
                for (int c = 0; c < rows[r].Length; c++) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (var ms = new MemoryStream()) { wb.Write(ms); return ms.ToArray(); }
        }

        /// <summary>Calls the page method DelData of a list page in c's session, as its script does.</summary>
        static string DelData(SiteClient c, string page, string table, string id)
        {
            // The body is the JSON that the page script sends; the reply wraps the method's return
            // value in "d", as ASP.NET page methods do.
            return c.PageMethod(page, "DelData", "{\"table\":\"" + table + "\",\"id\":\"" + id + "\"}");
        }

        static string Location(SiteClient c)
        {
            // The Location header's bytes are turned back from ISO-8859-1 and read as UTF-8, so
            // the Chinese table name in the redirect compares as text.
            return Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(c.Last.Headers.Location.OriginalString));
        }

        [Fact]
        public void DataSearchShowsEachFormsFillCountsAndLeadsIntoIt()
        {
            // One user fills two rows and a second user in the same role fills none.
            string id = AddForm("填报情况表", "9.1", "9-1-1");
            string filled = AddUser("rv_filled", 3, "填报情况表");
            AddUser("rv_notfilled", 3, "填报情况表");
            AddRow("填报情况表", filled, "一行", 1);
            AddRow("填报情况表", filled, "二行", 2);
            var c = Admin();
            Assert.Contains("<a href=\"/teacher/Data_Search.aspx\" target=\"mainFrame\">数据填报情况</a>", c.Get("/teacher/left.aspx"));

            string row = Row(c.Get("/teacher/Data_Search.aspx"), "9-1-1");
            Assert.Contains("<a href=\"transfer.aspx?year=2024&amp;table=" + Q("填报情况表").ToLower() + "&amp;pageIndex=1\">填报情况表</a>", row);
            // With this seed the three counts read 2, 2 and 1, and the user who filled nothing is
            // listed as real name(login).
            Assert.Equal("2", Text(row, "LabelRecord"));
            Assert.Equal("2", Text(row, "Label4"));
            Assert.Equal("1", Text(row, "Label5"));
            Assert.Contains("rv_notfilled名(rv_notfilled)", row);
            Assert.Equal("否", Text(row, "lbYesOrNo"));
            Assert.Equal("关闭审核", Text(row, "lbShenhe"));
            // Only the administrator's row carries the toexamine boxes, each with the form's ID as
            // codeid.
            Assert.Contains("toexamine=\"toexamine1\" codeid=\"" + id + "\"", row);

            // the download link that the list of users who did not fill carries posts back to this row's LinkButton6
            string target = Regex.Match(row, "__doPostBack\\('(repForm\\$ctl\\d+\\$LinkButton6)'").Groups[1].Value;
            Assert.Contains("href=\"javascript:__doPostBack(&#39;" + target + "&#39;,&#39;&#39;)\"", row);
            // The response is an .xls whose first sheet lists rv_notfilled at row index 1, column
            // 1, with no row after it.
            c.PostBack("/teacher/Data_Search.aspx", new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", "" } });
            var sheet = new HSSFWorkbook(new MemoryStream(c.Last.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0);
            Assert.Equal("rv_notfilled", sheet.GetRow(1).GetCell(1).ToString());
            Assert.Null(sheet.GetRow(2));

            // closing the audit marks every row audited, opening it again clears that
            c.Get("/teacher/Data_Search.aspx");
            // Putting lbShenhe in place of LinkButton6 targets the same row's audit switch.
            c.PostBack("/teacher/Data_Search.aspx", new Dictionary<string, string> { { "__EVENTTARGET", target.Replace("LinkButton6", "lbShenhe") }, { "__EVENTARGUMENT", "" } });
            Assert.Contains("alert('关闭审核成功!!')", c.Html);
            // Closing the audit marks both rows 一级审核 and 已审核 under the administrator's name;
            // opening it again sets 审核类型 to '' and 审核状态 to 未审核.
            Assert.Equal(2, Count("select count(*) from 填报情况表 where 审核类型 = N'一级审核' and 审核状态 = N'已审核' and 审核人 = N'管理员'"));
            row = Row(c.Get("/teacher/Data_Search.aspx"), "9-1-1");
            Assert.Equal("开启审核", Text(row, "lbShenhe"));
            c.PostBack("/teacher/Data_Search.aspx", new Dictionary<string, string> { { "__EVENTTARGET", target.Replace("LinkButton6", "lbShenhe") }, { "__EVENTARGUMENT", "" } });
            Assert.Contains("开启审核成功!", c.Html);
            Assert.Equal(2, Count("select count(*) from 填报情况表 where 审核类型 = '' and 审核状态 = N'未审核'"));

            // the administrator's boxes set and clear the form's 新建/查看/更新/导入/删除
            c.Ajax("/teacher/Data_Search.aspx", new Dictionary<string, string> { { "cmd", "add" }, { "toexamine", "toexamine1" }, { "value", "1" }, { "ID", id } });
            Assert.Equal("1", c.Html);
            Assert.Equal(1, Count("select count(*) from DA_FormInfo where ID = " + id + " and toexamine1 is null"));
            c.Ajax("/teacher/Data_Search.aspx", new Dictionary<string, string> { { "cmd", "update" }, { "toexamine", "toexamine1" }, { "value", "1" }, { "ID", id } });
            Assert.Equal(1, Count("select count(*) from DA_FormInfo where ID = " + id + " and toexamine1 = '1'"));
        }

        [Fact]
        public void DataSearchShowsASecondLevelAuditorOnlyTheUsersOfTheirDepartment()
        {
            AddForm("二级审核表", "9.2", "9-2-1");
            // Two collectors in different 二级院系 each fill one row, and the auditor of level 2
            // belongs to 审核二系.
            string mine = AddUser("rv_mine", 3, "二级审核表", 0, "", "审核二系");
            string other = AddUser("rv_other", 3, "二级审核表", 0, "", "别的系");
            AddRow("二级审核表", mine, "本系的行", 1, "审核二系");
            AddRow("二级审核表", other, "别系的行", 1, "别的系");
            AddUser("rv_auditor2", 4, null, 2, "", "审核二系");
            var c = site.Client().SignIn("rv_auditor2", "123456");
            string left = c.Get("/teacher/left.aspx");
            Assert.Contains("<a href=\"/teacher/Data_Search.aspx\" target=\"mainFrame\">数据审核</a>", left);
            Assert.DoesNotContain("数据填报情况", left);

            string row = Row(c.Get("/teacher/Data_Search.aspx"), "9-2-1");
            // Only the auditor's own department counts, giving 1, 1, 1 and 0; the other user is
            // not listed and the toexamine boxes are left out.
            Assert.Equal("1", Text(row, "LabelRecord"));
            Assert.Equal("1", Text(row, "Label4"));
            Assert.Equal("1", Text(row, "Label5"));
            Assert.Equal("0", Text(row, "Label6"));
            Assert.Equal("是", Text(row, "lbYesOrNo"));
            Assert.DoesNotContain("rv_other", row);
            Assert.DoesNotContain("codeid=", row);
            Assert.DoesNotContain("data-sign=\"9-1-1\"", c.Html);
        }

        [Fact]
        public void LookForPagesSortsSearchesAndShowsTheErrorRows()
        {
            AddForm("查看分页表", "9.3", "9-3-1");
            string user = AddUser("rv_page", 3, "查看分页表");
            // Names carry two digits so that text order matches number order. The 数量 values 1 to
            // 17 sum to 153, the 统计 total.
            for (int i = 1; i <= 17; i++) AddRow("查看分页表", user, "分页行" + i.ToString("00"), i);
            // This row has year 2023, so the list for 2024 leaves it out and still counts 17.
            AddRow("查看分页表", user, "上年的行", 100, "", "2023");
            AddErrorRow("查看分页表", user, "错的行", "数量应为数字;");
            var c = Admin();
            string list = "/teacher/Data_LookFor.aspx?year=2024&table=" + Q("查看分页表") + "&pageIndex=1";
            c.Get(list);
            Assert.Contains("表名称：查看分页表", c.Html);
            Assert.Contains("共 17 条", c.Html);
            Assert.Contains("> 统计</td>", c.Html);
            Assert.Contains(">153</span>", c.Html);
            // A page holds 15 rows: 分页行15 is shown and 分页行16 is not.
            Assert.Contains(">分页行15</span>", c.Html);
            Assert.DoesNotContain(">分页行16</span>", c.Html);
            Assert.DoesNotContain("上年的行", c.Html);
            Assert.Contains("<option value=\"审核状态\">审核状态</option>", c.Html);

            // Sorting by 名称 descending puts 17 first; page one then holds 17 down to 03, so 02 is
            // not on it.
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "lbOrder" }, { "__EVENTARGUMENT", "" }, { "Hid_name", "名称" }, { "Hid_Paixu", "desc" } });
            Assert.True(c.Html.IndexOf(">分页行17<") > -1 && c.Html.IndexOf(">分页行17<") < c.Html.IndexOf(">分页行16<"));
            Assert.DoesNotContain(">分页行02</span>", c.Html);
            // The next page holds only 02 and 01, in that order.
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "btnNextPage" }, { "__EVENTARGUMENT", "" } });
            Assert.True(c.Html.IndexOf(">分页行02<") > -1 && c.Html.IndexOf(">分页行02<") < c.Html.IndexOf(">分页行01<"));
            Assert.DoesNotContain(">分页行03</span>", c.Html);
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "btnlistAll" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains(">分页行01</span>", c.Html);
            Assert.Contains(">分页行17</span>", c.Html);

            // The search matches part of 名称, so 行09 finds one row.
            c.PostBack(list, new Dictionary<string, string> { { "selField", "名称" }, { "txtSeachData", "行09" }, { "btnSeach", "查询" } });
            Assert.Contains("共 1 条", c.Html);
            Assert.Contains(">分页行09</span>", c.Html);

            c.Get(list);
            // error_info switches the list to the _Lin rows; each checkbox value is the 序号 with
            // "_Lin" added, so a delete knows which table to use.
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "error_info" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains("导入产生的错误信息列表", c.Html);
            Assert.Contains("错误提示", c.Html);
            Assert.Contains(">错的行</span>", c.Html);
            Assert.Contains("value=\"" + site.Sql("select 序号 from 查看分页表_Lin where 名称 = N'错的行'").Rows[0][0] + "_Lin\"", c.Html);
            Assert.DoesNotContain("分页行", c.Html);
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "normal_info" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains(">分页行01</span>", c.Html);
        }

        [Fact]
        public void LookForImportsAndExportsTheFormAsExcel()
        {
            AddForm("查看导入表", "9.4", "9-4-1");
            string user = AddUser("rv_import", 3, "查看导入表");
            AddRow("查看导入表", user, "原有的行", 1);
            var template = new HSSFWorkbook();
            template.CreateSheet("查看导入表").CreateRow(1).CreateCell(0).SetCellValue("序号");
            // The template is named from 编号 9.4 as A9-4 with the form name, the same A9-4 that the
            // export's file name carries.
            using (var fs = File.Create(Path.Combine(site.WebDir, "ExcelTemplate", "A9-4 查看导入表.xls"))) template.Write(fs);
            string admin = site.Sql("select UserID from [User] where LoginName = 'admin'").Rows[0][0].ToString();
            site.Collect(true);
            try
            {
                var c = Admin();
                string list = "/teacher/Data_LookFor.aspx?year=2024&table=" + Q("查看导入表") + "&pageIndex=1";
                c.Get(list);
                // The first row is valid and goes in with the administrator's ID as 录入人; the
                // second has an empty 名称, so it goes to _Lin with 名称不能为空 and the page reports
                // 数据有误.
                c.PostBackFile(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "add.xls",
                    Workbook("查看导入表", new[] { "1", "导入的行", "25" }, new[] { "2", "", "5" }));
                Assert.Contains("数据有误,请检查错误信息列表", c.Html);
                Assert.Equal(25, Count("select 数量 from 查看导入表 where 名称 = N'导入的行' and 录入人 = '" + admin + "'"));
                Assert.Contains("名称不能为空", site.Sql("select Yanzheng from 查看导入表_Lin").Rows[0][0].ToString());
                Assert.Contains(">原有的行</span>", c.Html);

                c.Get(list);
                c.PostBack(list, new Dictionary<string, string> { { "btnAll0", "导出Excel" } });
                Assert.Contains("filename=A9-4.xls", string.Join(";", c.Last.Content.Headers.GetValues("Content-Disposition")));
                ISheet sheet = new HSSFWorkbook(new MemoryStream(c.Last.Content.ReadAsByteArrayAsync().Result)).GetSheet("查看导入表");
                Assert.Equal("原有的行", sheet.GetRow(2).GetCell(1).ToString());
                Assert.Equal("25", sheet.GetRow(3).GetCell(2).ToString());
                // The sheet has column indexes 0 to 2 only, as CellCount is 3, so index 3 is
                // empty.
                Assert.Null(sheet.GetRow(3).GetCell(3));

                c.Get(list);
                // An overwrite import replaces every row, leaving the one imported row.
                c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "new.xls", Workbook("查看导入表", new[] { "1", "覆盖的行", "8" }));
                Assert.Contains("导入成功", c.Html);
                Assert.Equal(1, Count("select count(*) from 查看导入表"));
                Assert.Contains(">覆盖的行</span>", c.Html);
                // With a unique index on 名称, a file whose rows 1 and 2 share a name fails on file
                // row 2, and 覆盖的行 is still in the table afterwards.
                site.Sql("create unique index 查看导入表_名称 on 查看导入表 (名称)");
                c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "twice.xls",
                    Workbook("查看导入表", new[] { "1", "同名的行", "1" }, new[] { "2", "同名的行", "2" }));
                Assert.Contains("导入失败!请检查文件第2行数据是否正确", c.Html);
                Assert.Equal(1, Count("select count(*) from 查看导入表 where 名称 = N'覆盖的行'"));
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void ATemplateOfTwoFormsImportsEachFormsRowsIntoItsTable()
        {
            // 共用甲表 的模板 (tablename): 甲表 reads columns A-C, 乙表 columns E-G of the same sheet
            AddForm("模板甲表", "9.9", "9-9-1");
            AddForm("模板乙表", "9.10", "9-10-1");
            // 模板乙表 takes 模板甲表 as its template and starts its second reading at column 5. One sheet
            // row holds A–C for 甲 and E–G for 乙 with D empty, and each page must split it into
            // both tables.
            site.Sql("update DA_FormInfo set tablename = N'模板甲表', CellStartIndex2 = 5 where 表单名称 = N'模板乙表'");
            string user = AddUser("rv_template", 3, "模板甲表");
            byte[] file = Workbook("模板甲表", new[] { "1", "甲的行", "1", "", "1", "乙的行", "2" });
            site.Collect(true);
            try
            {
                foreach (string page in new[] { "/teacher/Data_LookFor.aspx", "/student/datalist.aspx", "/student/PermissionListMX.aspx" })
                {
                    // The /student pages are used by the collector in the form's role, the
                    // /teacher page by the administrator.
                    var c = page.StartsWith("/teacher") ? Admin() : site.Client().SignIn("rv_template", "123456");
                    string list = page + "?year=2024&table=" + Q("模板甲表") + "&pageIndex=1";
                    c.Get(list);
                    c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "two.xls", file);
                    Assert.Contains("导入成功", c.Html);
                    Assert.Equal(1, Count("select count(*) from 模板甲表 where 名称 = N'甲的行' and 数量 = 1"));
                    Assert.Equal(1, Count("select count(*) from 模板乙表 where 名称 = N'乙的行' and 数量 = 2"));
                    site.Sql("delete from 模板甲表; delete from 模板乙表");
                }
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void LookForImportChecksTheCollectionTheFileAndTheSingleRowForm()
        {
            // Type "0" makes a form that holds a single row.
            AddForm("查看单行表", "9.5", "9-5-1", "0");
            string user = AddUser("rv_single", 3, "查看单行表");
            var c = Admin();
            string list = "/teacher/Data_LookFor.aspx?year=2024&table=" + Q("查看单行表") + "&pageIndex=1";
            byte[] file = Workbook("查看单行表", new[] { "1", "单行", "1" });
            c.Get(list);
            c.PostBackFile(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "stopped.xls", file);
            // The first import is sent before collecting is turned on and is refused.
            Assert.Contains("数据被管理员冻结，暂时不能导入数据!", c.Html);
            site.Collect(true);
            try
            {
                c.Get(list);
                // Posting without a file asks for a proper Excel file.
                c.PostBack(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } });
                Assert.Contains("请上传正确Excel表!", c.Html);
                AddRow("查看单行表", user, "已填的一行", 1);
                c.Get(list);
                // Once the single row exists the add button is hidden, and both import modes are
                // refused, so the table keeps its one row.
                Assert.Matches("name=\"addBtn\"[^>]*style=\"display:none\"", c.Html);
                c.PostBackFile(list, new Dictionary<string, string> { { "btnAll", "导入(追加)" } }, "FileImport", "single.xls", file);
                Assert.Contains("该表已经存在数据,请进行修改!", c.Html);
                c.Get(list);
                c.PostBackFile(list, new Dictionary<string, string> { { "BatchImportBtn", "导入(覆盖)" } }, "FileImport", "single.xls", file);
                Assert.Contains("该表已经存在数据!", c.Html);
                Assert.Equal(1, Count("select count(*) from 查看单行表"));
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void LookForDeletesTheChosenRowsAndAllRows()
        {
            AddForm("查看删除表", "9.6", "9-6-1");
            string user = AddUser("rv_delete", 3, "查看删除表");
            for (int i = 1; i <= 4; i++) AddRow("查看删除表", user, "删除行" + i, i);
            AddErrorRow("查看删除表", user, "删除错行", "x");
            var ids = site.Sql("select 序号 from 查看删除表 order by 序号");
            string lin = site.Sql("select 序号 from 查看删除表_Lin").Rows[0][0].ToString();
            var c = Admin();
            string list = "/teacher/Data_LookFor.aspx?year=2024&table=" + Q("查看删除表") + "&pageIndex=1";
            Assert.Contains("PageMethods.DelData", c.Get(list));
            // DelData returns the ID it deleted; the same ID a second time gives "err".
            Assert.Contains("\"d\":\"" + ids.Rows[0][0] + "\"", DelData(c, "/teacher/Data_LookFor.aspx", "查看删除表", ids.Rows[0][0].ToString()));
            Assert.Contains("\"d\":\"err\"", DelData(c, "/teacher/Data_LookFor.aspx", "查看删除表", ids.Rows[0][0].ToString()));
            // An ID ending in _Lin deletes from the _Lin table and returns the bare ID.
            Assert.Contains("\"d\":\"" + lin + "\"", DelData(c, "/teacher/Data_LookFor.aspx", "查看删除表", lin + "_Lin"));
            Assert.Equal(0, Count("select count(*) from 查看删除表_Lin"));

            // batchdelete takes logArr as IDs each followed by a comma; one ID removes one row, so
            // 4 rows less 1 and 1 leaves 2.
            c.Ajax(list, new Dictionary<string, string> { { "flag", "batchdelete" }, { "deuserid", "1" }, { "TableName", "查看删除表" }, { "logArr", ids.Rows[1][0] + "," } });
            Assert.Equal("True", c.Html);
            Assert.Equal(2, Count("select count(*) from 查看删除表"));

            c.Get(list);
            c.PostBack(list, new Dictionary<string, string> { { "delAllBtn", "全部删除" } });
            Assert.Contains("全部删除成功", c.Html);
            Assert.Equal(0, Count("select count(*) from 查看删除表"));
        }

        [Fact]
        public void LookForLetsAFirstLevelAuditorAuditTheRowsAndLogsThem()
        {
            AddForm("查看审核表", "9.7", "9-7-1");
            string user = AddUser("rv_audited", 3, "查看审核表");
            AddRow("查看审核表", user, "审核行一", 1);
            AddRow("查看审核表", user, "审核行二", 2);
            AddRow("查看审核表", user, "审核行三", 3);
            var ids = site.Sql("select 序号 from 查看审核表 order by 序号");
            // The level-1 auditor has the form name as DepName and no role.
            AddUser("rv_auditor1", 4, null, 1, "查看审核表");
            var c = site.Client().SignIn("rv_auditor1", "123456");
            string list = "/teacher/Data_LookFor.aspx?year=2024&table=" + Q("查看审核表") + "&pageIndex=1";
            // batchsh audits only the IDs in logArr, so only the first row becomes 一级审核.
            c.Ajax(list, new Dictionary<string, string> { { "flag", "batchsh" }, { "deuserid", "1" }, { "TableName", "查看审核表" }, { "logArr", ids.Rows[0][0] + "," } });
            Assert.Equal("True", c.Html);
            Assert.Equal("一级审核", site.Sql("select 审核类型 from 查看审核表 where 序号 = " + ids.Rows[0][0]).Rows[0][0]);
            Assert.Equal(0, Count("select count(*) from 查看审核表 where isnull(审核类型, '') <> '' and 序号 <> " + ids.Rows[0][0]));

            c.Get(list);
            Assert.Contains("SHLX='一级审核'", c.Html);
            c.PostBack(list, new Dictionary<string, string> { { "btShenhe", "审核" } });
            Assert.Contains("审核成功!", c.Html);
            // The 审核 button audits every row under the auditor's real name and writes to ShenHeLog
            // with the filler's ID as WriteID.
            Assert.Equal(3, Count("select count(*) from 查看审核表 where 审核类型 = N'一级审核' and 审核状态 = N'已审核' and 审核人 = N'rv_auditor1名'"));
            Assert.Equal(4, Count("select count(*) from ShenHeLog where TableName = N'查看审核表' and UserID = N'rv_auditor1名' and WriteID = '" + user + "'"));
            // every row is audited: the rows can no more be added to, edited, deleted or audited
            Assert.DoesNotContain("name=\"btShenhe\"", c.Html);
            Assert.Matches("name=\"delAllBtn\"[^>]*style=\"display:none\"", c.Html);

            // A level-2 auditor of another department gets no 审核 button on this list.
            AddUser("rv_auditor2b", 4, null, 2, "", "审核二系");
            Assert.DoesNotContain("name=\"btShenhe\"", site.Client().SignIn("rv_auditor2b", "123456").Get(list));
        }

        [Fact]
        public void ErrorLookForShowsTheErrorOrTheNormalRowsAndAuditsDeletesAndExportsThem()
        {
            AddForm("错误查看表", "9.8", "9-8-1");
            string user = AddUser("rv_error", 3, "错误查看表");
            AddRow("错误查看表", user, "正常的行", 5);
            AddErrorRow("错误查看表", user, "错误的行一", "数量应为数字;");
            AddErrorRow("错误查看表", user, "错误的行二", "数量应为数字;");
            // The smaller _Lin 序号 belongs to the first error row, the one deleted below.
            string lin = site.Sql("select min(序号) from 错误查看表_Lin").Rows[0][0].ToString();
            var template = new HSSFWorkbook();
            template.CreateSheet("错误查看表");
            using (var fs = File.Create(Path.Combine(site.WebDir, "ExcelTemplate", "A9-8 错误查看表.xls"))) template.Write(fs);
            var c = Admin();
            string list = "/teacher/error_Data_LookFor.aspx?year=2024&table=" + Q("错误查看表") + "&pageIndex=1";
            c.Get(list);
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "error_info" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains("错误信息列表", c.Html);
            Assert.Contains("错误提示", c.Html);
            Assert.Contains(">错误的行二</span>", c.Html);
            // Each error row links to editsource with its _Lin 序号.
            Assert.Contains("editsource(" + lin + ")", c.Html);
            Assert.DoesNotContain("正常的行", c.Html);

            // The export in the error view writes the _Lin rows from row index 2 on.
            c.PostBack(list, new Dictionary<string, string> { { "btnAll0", "导出Excel" } });
            ISheet sheet = new HSSFWorkbook(new MemoryStream(c.Last.Content.ReadAsByteArrayAsync().Result)).GetSheet("错误查看表");
            Assert.Equal("错误的行一", sheet.GetRow(2).GetCell(1).ToString());
            Assert.Equal("错误的行二", sheet.GetRow(3).GetCell(1).ToString());

            Assert.Contains("\"d\":\"" + lin + "\"", DelData(c, "/teacher/error_Data_LookFor.aspx", "错误查看表_Lin", lin));
            c.Get(list);
            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "error_info" }, { "__EVENTARGUMENT", "" } });
            Assert.DoesNotContain("错误的行一", c.Html);
            // 全部删除 in the error view empties the _Lin table and leaves the main table's row.
            c.PostBack(list, new Dictionary<string, string> { { "delAllBtn", "全部删除" } });
            Assert.Contains("alert('全部删除成功！')", c.Html);
            Assert.Equal(0, Count("select count(*) from 错误查看表_Lin"));
            Assert.Equal(1, Count("select count(*) from 错误查看表"));

            c.PostBack(list, new Dictionary<string, string> { { "__EVENTTARGET", "normal_info" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains("正常信息列表", c.Html);
            Assert.Contains(">正常的行</span>", c.Html);
            c.PostBack(list, new Dictionary<string, string> { { "btShenhe", "审核" } });
            // The redirect's year comes from the clock, not from the query string, so the assert
            // builds it from DateTime.Now.Year.
            Assert.Contains("alert('审核成功!!');window.location.href='Data_LookFor.aspx?year=" + DateTime.Now.Year + "&table=错误查看表&pageIndex=1'", c.Html);
            // The administrator's audit marks the row 管理员审核 under the administrator's name.
            Assert.Equal(1, Count("select count(*) from 错误查看表 where 审核类型 = N'管理员审核' and 审核人 = N'管理员'"));
        }

        [Fact]
        public void DataEditAddsEditsAndViewsARowAndReturnsToTheList()
        {
            AddForm("编辑表", "9.9", "9-9-1");
            string admin = site.Sql("select UserID from [User] where LoginName = 'admin'").Rows[0][0].ToString();
            site.Collect(true);
            try
            {
                var c = Admin();
                string list = "/teacher/Data_LookFor.aspx?year=2024&table=" + Q("编辑表") + "&pageIndex=1";
                c.Get(list);
                c.PostBack(list, new Dictionary<string, string> { { "addBtn", "添加" } });
                string add = Location(c);
                // addBtn redirects to Data_Edit with flag=add, id=-1 and the list's page, read
                // back through Location.
                Assert.Equal("/teacher/Data_Edit.aspx?year=2024&flag=add&table=编辑表&url=Data_Edit.aspx&id=-1&pageIndex=1", add);
                c.Get(add);
                Assert.Contains("name=\"名称\"", c.Html);
                Assert.Contains("href=\"Data_LookFor.aspx?year=2024&table=编辑表&pageIndex=1\"", c.Html);
                // The fields are posted under the column names; a save answers 302 back to the
                // list, and the administrator's ID becomes 录入人.
                c.PostBack(add, new Dictionary<string, string> { { "名称", "表单添加的行" }, { "数量", "12" }, { "bt_save", "保存" } });
                Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
                Assert.Equal("/teacher/Data_LookFor.aspx?year=2024&table=" + Q("编辑表").ToLower() + "&pageIndex=1", Location(c));
                var row = site.Sql("select * from 编辑表").Rows[0];
                Assert.Equal("表单添加的行", row["名称"]);
                Assert.Equal(admin, row["录入人"]);
                string id = row["序号"].ToString();

                string update = "/teacher/Data_Edit.aspx?year=2024&flag=update&table=" + Q("编辑表") + "&url=Data_Edit.aspx&id=" + id;
                Assert.Contains("value=\"12\"", c.Get(update));
                // This post has no bt_save, and the update is still saved and redirected.
                c.PostBack(update, new Dictionary<string, string> { { "名称", "改过的行" }, { "数量", "30" } });
                Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
                Assert.Equal("改过的行", site.Sql("select 名称 from 编辑表 where 序号 = " + id).Rows[0][0]);
                // flag=view shows the saved value with its input read-only.
                Assert.Matches("value=\"改过的行\" name=\"名称\"[^>]*readonly", c.Get("/teacher/Data_Edit.aspx?year=2024&flag=view&table=" + Q("编辑表") + "&url=Data_Edit.aspx&id=" + id));
            }
            finally { site.Collect(false); }
        }

        [Fact]
        public void DataEditRefusesAnAuditedOrMissingRowAndSavesOnlyWhileCollecting()
        {
            AddForm("编辑检查表", "9.10", "9-10-1");
            string user = AddUser("rv_editcheck", 3, "编辑检查表");
            AddRow("编辑检查表", user, "已审核的行", 1);
            string id = site.Sql("select 序号 from 编辑检查表").Rows[0][0].ToString();
            site.Sql("update 编辑检查表 set 审核类型 = N'一级审核'");
            var c = Admin();
            // With UserID, DataID and tableName the page answers in plain text: an audited row and
            // a missing row each give their message.
            Assert.Equal("该数据已经被审核!", c.Get("/teacher/Data_Edit.aspx?UserID=1&DataID=" + id + "&tableName=" + Q("编辑检查表")).Trim());
            Assert.Equal("审核失败-该表未填写数据!", c.Get("/teacher/Data_Edit.aspx?UserID=1&DataID=99999&tableName=" + Q("编辑检查表")).Trim());

            string add = "/teacher/Data_Edit.aspx?year=2024&flag=add&table=" + Q("编辑检查表") + "&url=Data_Edit.aspx&id=-1";
            c.Get(add);
            // Collecting was never turned on in this test, so the save is refused, the form is
            // shown again and no row is added.
            c.PostBack(add, new Dictionary<string, string> { { "名称", "停采时添加" }, { "数量", "1" }, { "bt_save", "保存" } });
            Assert.Contains("数据被管理员冻结，暂时不能保存数据!", c.Html);
            Assert.Contains("name=\"名称\"", c.Html);
            Assert.Equal(1, Count("select count(*) from 编辑检查表"));
        }

        [Fact]
        public void TianbaochaxunFindsAFillerAndQueryTeacherShowsTheFormsTheyFilled()
        {
            AddForm("填报查询表", "9.11", "9-11-1");
            string user = AddUser("rv_query", 3, "填报查询表");
            AddRow("填报查询表", user, "查询到的行", 7);
            var c = Admin();
            Assert.Contains("<a href=\"/teacher/tianbaochaxun.aspx\" target=\"mainFrame\">填报查询</a>", c.Get("/teacher/left.aspx"));
            c.Get("/teacher/tianbaochaxun.aspx");
            // Searching by real name redirects to QueryTeacher, which shows the filler's forms and
            // rows once.
            c.PostBack("/teacher/tianbaochaxun.aspx", new Dictionary<string, string> { { "txtname", "rv_query名" }, { "btnsearch", "查询" } });
            Assert.Equal("/teacher/QueryTeacher.aspx", Location(c));
            c.Get("/teacher/QueryTeacher.aspx");
            Assert.Contains("9.11 填报查询表  (角色:填报员)", c.Html);
            Assert.Contains(">查询到的行</td>", c.Html);
            // A second load no longer shows the row.
            Assert.DoesNotContain("查询到的行", c.Get("/teacher/QueryTeacher.aspx"));

            // QueryTeacher's own search finds the same rows by login name.
            c.PostBack("/teacher/QueryTeacher.aspx", new Dictionary<string, string> { { "txtSeachUserName", "rv_query" }, { "SeachUserBtn", "查询" } });
            Assert.Contains(">查询到的行</td>", c.Html);
        }

        [Fact]
        public void QueryTeacherRefusesAnEmptyOrAdministratorsNameAndSaysWhenNoOneIsFound()
        {
            var c = Admin();
            c.Get("/teacher/QueryTeacher.aspx");
            // An empty name and "admin" are both refused with the same message; an unknown login
            // says nothing was found.
            c.PostBack("/teacher/QueryTeacher.aspx", new Dictionary<string, string> { { "txtSeachUserName", "" }, { "SeachUserBtn", "查询" } });
            Assert.Contains("搜索字符不能是空或者管理员!", c.Html);
            c.PostBack("/teacher/QueryTeacher.aspx", new Dictionary<string, string> { { "txtSeachUserName", "admin" }, { "SeachUserBtn", "查询" } });
            Assert.Contains("搜索字符不能是空或者管理员!", c.Html);
            c.PostBack("/teacher/QueryTeacher.aspx", new Dictionary<string, string> { { "txtSeachUserName", "rv_nobody" }, { "SeachUserBtn", "查询" } });
            Assert.Contains("没有找到相关信息!", c.Html);
        }

        [Fact]
        public void TransferLeadsToTheRowsAndTheErrorRowsOfTheForm()
        {
            var c = Admin();
            c.Get("/teacher/transfer.aspx?year=2024&table=" + Q("培训项目") + "&pageIndex=2");
            string q = "?year=2024&table=" + Q("培训项目").ToLower() + "&pageIndex=2";
            // With table, year and page given, transfer sends the browser to Data_LookFor and
            // offers a link to error_Data_LookFor with the same query.
            Assert.Contains("location.href = 'Data_LookFor.aspx" + q + "'", c.Html);
            Assert.Contains("<a href=\"error_Data_LookFor.aspx" + q + "\">错误数据</a>", c.Html);
            // Without pageIndex it shows 缺少表单、年度或页码 and does not redirect.
            Assert.Contains("缺少表单、年度或页码", c.Get("/teacher/transfer.aspx?year=2024&table=" + Q("培训项目")));
            Assert.DoesNotContain("location.href", c.Html);
        }
    }
}
