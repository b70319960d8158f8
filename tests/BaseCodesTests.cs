/*
 * Drives the administrator's base-data pages end to end through one shared site fixture. Each test
 * seeds rows with raw SQL, signs in as admin, fetches pages or posts them back, then checks both
 * the returned HTML and the database. Helpers build .xls workbooks in memory with NPOI for upload,
 * read downloaded or on-disk workbooks back as pipe-separated text, and check that an answer came
 * as an attachment. All tests sit in the "site" xUnit collection, so they share one fixture and
 * run one at a time; tests that change the single 当前学校 row put it back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>The administrator's base data: second-level departments, base codes and their imports, the base-data menu,
    /// the major library, the school code and year, the collection switch and its time windows.</summary>
    [Collection("site")]
    public class BaseCodesTests
    {
        /// <summary>
        /// The same fixture instance is handed to every test class in the "site" collection, so
        /// database rows and files written by one test are still there for the next.
        /// </summary>
        readonly SiteFixture site;
        public BaseCodesTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Every test signs in with this one admin account; anonymous checks use site.Client()
        /// without SignIn instead.
        /// </summary>
        SiteClient Admin() { return site.Client().SignIn("admin", "123456"); }

        /// <summary>
        /// Pairs alternating name and value arguments into form fields: ("a", "1", "b", "2") gives
        /// {a = "1", b = "2"}. An odd count throws IndexOutOfRangeException on the last name. A
        /// repeated name keeps its last value because the indexer overwrites.
        /// </summary>
        static Dictionary<string, string> Values(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            for (int i = 0; i < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>An .xls workbook with one sheet: the first row holds the column names.</summary>
        static byte[] Xls(string sheetName, params string[][] rows)
        {
            // HSSF writes the binary .xls format, the same kind as the templates under Template/
            // that the pages link to.
            var workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(sheetName);
            // Row i of rows becomes sheet row i, so rows[0] is the header row the import pages
            // compare with their template. Every cell is set as a string, so codes and phone
            // numbers such as "13800000000" arrive as text cells rather than numbers.
            for (int i = 0; i < rows.Length; i++)
            {
                IRow row = sheet.CreateRow(i);
                for (int j = 0; j < rows[i].Length; j++) row.CreateCell(j).SetCellValue(rows[i][j]);
            }
            // ToArray copies the written bytes out before the stream is disposed at the end of the
            // using block.
            using (var ms = new MemoryStream())
            {
                workbook.Write(ms);
                return ms.ToArray();
            }
        }

        /// <summary>The text of every cell of a sheet (the first one when sheetName is null), one row a line.</summary>
        static string Cells(byte[] xls, string sheetName = null)
        {
            // GetSheet returns null when no sheet has that name, so a wrong sheetName makes the
            // loop throw at LastRowNum and the test fails there.
            var workbook = new HSSFWorkbook(new MemoryStream(xls));
            ISheet sheet = sheetName == null ? workbook.GetSheetAt(0) : workbook.GetSheet(sheetName);
            var text = new System.Text.StringBuilder();
            // LastRowNum is the zero-based index of the last row, hence <=. Rows that were never
            // created come back null and are skipped.
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                // Enumerating a row yields only cells that exist, so blank cells leave no mark.
                // Each cell is followed by '|', so a row EX1, 导出部门 reads "EX1|导出部门|", which is the
                // form the Contains checks search for.
                foreach (ICell cell in row) text.Append(cell.ToString()).Append('|');
                text.Append('\n');
            }
            return text.ToString();
        }

        /// <summary>The workbook the last answer sent as an attachment.</summary>
        static byte[] Download(SiteClient c)
        {
            // GetValues throws InvalidOperationException when the header is absent, so a normal
            // page answer fails here rather than at the workbook parse.
            Assert.Contains("attachment", string.Join(";", c.Last.Content.Headers.GetValues("Content-Disposition")));
            return c.Last.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>
        /// Letter(0) is "A" and Letter(15) is "P", so sixteen seeded rows run from A to P, and the
        /// first and last can be told apart on a page.
        /// </summary>
        static string Letter(int i) { return ((char)('A' + i)).ToString(); }

        [Fact]
        public void SecondLevelDepartmentsAreListedSearchedAndPaged()
        {
            // Sixteen matching rows are enough to need a second page: A shows on the first page
            // and P only after btnNextPage.
            for (int i = 0; i < 16; i++)
                site.Sql("insert into DA_TwoDepartment (二级代码, 二级院系) values ('LB" + Letter(i) + "', N'列表院系" + Letter(i) + "')");
            var c = Admin();
            Assert.Contains("/teacher/DA_TwoDepartment.aspx", c.Get("/teacher/menu.aspx?t=3"));
            Assert.Contains("DA_TwoDepartment_Batch.aspx", c.Get("/teacher/DA_TwoDepartment.aspx"));
            // A button click arrives as the button's name paired with its caption, so btnSearch is
            // posted together with the search text.
            c.PostBack("/teacher/DA_TwoDepartment.aspx", Values("txtSearch", "列表院系", "BtnSearch", "查询"));
            // The trailing '<' pins the name to the end of an element's text, so the check matches
            // the cell value and not a longer string.
            Assert.Contains("列表院系A<", c.Html);
            Assert.DoesNotContain("列表院系P<", c.Html);
            Assert.Contains("共 16 条", c.Html);
            // Paging is a postback raised through __EVENTTARGET with an empty __EVENTARGUMENT, the
            // form __doPostBack sends. The search text is posted again alongside it.
            c.PostBack("/teacher/DA_TwoDepartment.aspx", Values("txtSearch", "列表院系", "__EVENTTARGET", "btnNextPage", "__EVENTARGUMENT", ""));
            Assert.Contains("列表院系P<", c.Html);
            Assert.DoesNotContain("列表院系A<", c.Html);
        }

        [Fact]
        public void SecondLevelDepartmentIsAddedAndEdited()
        {
            site.Sql("insert into DA_TwoDepartment (二级代码, 二级院系) values ('', N'机电工程学院')");
            // Read straight after the insert, max(ID) picks the row just added, as long as IDs
            // grow with each insert.
            string other = site.Sql("select max(ID) from DA_TwoDepartment").Rows[0][0].ToString();
            var c = Admin();
            Assert.Contains("DA_TwoDepartmentAdd.aspx?flag=add", c.Get("/teacher/DA_TwoDepartment.aspx"));
            c.Get("/teacher/DA_TwoDepartmentAdd.aspx?flag=add");
            // The save answers with a script that alerts and then sends the browser back to the
            // list page.
            c.PostBack("/teacher/DA_TwoDepartmentAdd.aspx?flag=add", Values("txtID", "XZ", "txtName", "新增院系", "btnSave", "保存"));
            Assert.Contains("数据提交成功", c.Html);
            Assert.Contains("window.location='DA_TwoDepartment.aspx", c.Html);
            // Rows[0] throws if the insert did not happen, which fails the test with the code and
            // name that were expected.
            string id = site.Sql("select ID from DA_TwoDepartment where 二级院系 = N'新增院系' and 二级代码 = 'XZ'").Rows[0][0].ToString();

            // an earlier row whose 二级代码 holds the edited row's ID
            site.Sql("update DA_TwoDepartment set 二级代码 = '1" + id + "' where ID = " + other);
            // With the edited ID of, say, 42, the other row's code becomes "142". The edit form
            // must still show 新增院系, and the rename must land on row 42.
            string edit = "/teacher/DA_TwoDepartmentAdd.aspx?flag=edit&id=" + id;
            Assert.Contains("value=\"新增院系\"", c.Get(edit));
            // An edit posts only the name and btnEdit; no txtID is sent.
            c.PostBack(edit, Values("txtName", "改名院系", "btnEdit", "修改"));
            Assert.Contains("数据提交成功", c.Html);
            Assert.Equal("改名院系", site.Sql("select 二级院系 from DA_TwoDepartment where ID = " + id).Rows[0][0]);
        }

        [Fact]
        public void SecondLevelDepartmentAddRefusesAnEmptyOrTakenNameAndAMissingRow()
        {
            // 重名院系 is the name the add and edit forms below try to reuse; 另一院系 is the row the
            // refused rename is tried on.
            site.Sql("insert into DA_TwoDepartment (二级代码, 二级院系) values ('CM', N'重名院系'); insert into DA_TwoDepartment (二级代码, 二级院系) values ('CN', N'另一院系')");
            var c = Admin();
            c.Get("/teacher/DA_TwoDepartmentAdd.aspx?flag=add");
            c.PostBack("/teacher/DA_TwoDepartmentAdd.aspx?flag=add", Values("txtID", "CO", "txtName", "", "btnSave", "保存"));
            Assert.Contains("请填写二级院系", c.Html);
            c.PostBack("/teacher/DA_TwoDepartmentAdd.aspx?flag=add", Values("txtID", "CO", "txtName", "重名院系", "btnSave", "保存"));
            Assert.Contains("数据提交失败-已经存在[重名院系]二级院系", c.Html);
            // The refused add leaves exactly the one seeded row with that name.
            Assert.Equal(1, site.Sql("select * from DA_TwoDepartment where 二级院系 = N'重名院系'").Rows.Count);

            string id = site.Sql("select ID from DA_TwoDepartment where 二级院系 = N'另一院系'").Rows[0][0].ToString();
            string edit = "/teacher/DA_TwoDepartmentAdd.aspx?flag=edit&id=" + id;
            c.Get(edit);
            c.PostBack(edit, Values("txtName", "重名院系", "btnEdit", "修改"));
            Assert.Contains("已经存在[重名院系]二级院系", c.Html);
            // The refused rename leaves the row's old name in place.
            Assert.Equal("另一院系", site.Sql("select 二级院系 from DA_TwoDepartment where ID = " + id).Rows[0][0]);

            // The message for a missing row echoes the requested id under the 二级代码 label.
            Assert.Contains("二级代码为：987654的相关信息不存在", c.Get("/teacher/DA_TwoDepartmentAdd.aspx?flag=edit&id=987654"));
        }

        [Fact]
        public void SecondLevelDepartmentsAreImportedExportedAndCleared()
        {
            var c = Admin();
            Assert.Contains("../Template/二级院系.xls", c.Get("/teacher/DA_TwoDepartment_Batch.aspx"));
            // The workbook has one sheet named 二级院系, a single header column and two data rows.
            // Both rows are expected to become table rows.
            c.PostBackFile("/teacher/DA_TwoDepartment_Batch.aspx", Values("btnSave", "导入"), "fu_Files", "departments.xls",
                Xls("二级院系", new[] { "二级院系" }, new[] { "导入院系甲" }, new[] { "导入院系乙" }));
            Assert.Contains("导入数据成功", c.Html);
            Assert.Equal(2, site.Sql("select * from DA_TwoDepartment where 二级院系 in (N'导入院系甲', N'导入院系乙')").Rows.Count);

            c.Get("/teacher/DA_TwoDepartment_Batch.aspx");
            // LinkButton1 is raised as an event postback, and its answer must be a workbook
            // attachment holding the imported names.
            c.PostBack("/teacher/DA_TwoDepartment_Batch.aspx", Values("__EVENTTARGET", "LinkButton1", "__EVENTARGUMENT", ""));
            Assert.Contains("导入院系乙|", Cells(Download(c)));

            c.Get("/teacher/DA_TwoDepartment_Batch.aspx");
            // Clearing empties the whole table, including rows seeded by other tests, so the count
            // checked below is over every row.
            c.PostBack("/teacher/DA_TwoDepartment_Batch.aspx", Values("btnClearData", "清空二级院系"));
            Assert.Contains("操作成功", c.Html);
            Assert.Equal(0, site.Sql("select * from DA_TwoDepartment").Rows.Count);
        }

        [Fact]
        public void SecondLevelDepartmentImportRefusesAWrongFileAndATakenName()
        {
            site.Sql("insert into DA_TwoDepartment (二级代码, 二级院系) values ('DR', N'已有院系')");
            var c = Admin();
            c.Get("/teacher/DA_TwoDepartment_Batch.aspx");
            // An empty file name with no bytes is refused before any parsing is attempted.
            c.PostBackFile("/teacher/DA_TwoDepartment_Batch.aspx", Values("btnSave", "导入"), "fu_Files", "", new byte[0]);
            Assert.Contains("请选择文件!", c.Html);
            // A .txt upload of three bytes is refused with the Excel message.
            c.PostBackFile("/teacher/DA_TwoDepartment_Batch.aspx", Values("btnSave", "导入"), "fu_Files", "departments.txt", new byte[] { 1, 2, 3 });
            Assert.Contains("请选择合适的EXCEL表格", c.Html);
            // One taken name and one new name in the same file: the error lists the taken name
            // between brackets, yet the new row is still inserted. A department import therefore
            // keeps the good rows, unlike the base-code import tested further down.
            c.PostBackFile("/teacher/DA_TwoDepartment_Batch.aspx", Values("btnSave", "导入"), "fu_Files", "departments.xls",
                Xls("二级院系", new[] { "二级院系" }, new[] { "已有院系" }, new[] { "新来院系" }));
            Assert.Contains("[已有院系,] 导入数据失败", c.Html);
            Assert.Equal(1, site.Sql("select * from DA_TwoDepartment where 二级院系 = N'已有院系'").Rows.Count);
            Assert.Equal(1, site.Sql("select * from DA_TwoDepartment where 二级院系 = N'新来院系'").Rows.Count);
        }

        [Fact]
        public void BaseCodesOfATypeAreListedSearchedPagedAndDeleted()
        {
            // Sixteen base codes with an empty TwoDepartmentID, enough to spread over two pages.
            for (int i = 0; i < 16; i++)
                site.Sql("insert into DA_BaseCode (基地编号, 基地名称, TwoDepartmentID) values ('LJ" + Letter(i) + "', N'列表基地" + Letter(i) + "', '')");
            var c = Admin();
            Assert.Contains("/teacher/DA_BaseInfoManeger.aspx?type=7", c.Get("/teacher/menu.aspx?t=3"));
            string page = "/teacher/DA_BaseInfoManeger.aspx?type=7";
            Assert.Contains("基地信息维护", c.Get(page));
            c.PostBack(page, Values("txtSearch", "列表基地", "BtnSearch", "查询"));
            Assert.Contains("列表基地A<", c.Html);
            Assert.DoesNotContain("列表基地P<", c.Html);
            Assert.Contains("共 16 条", c.Html);
            // The edit link uses 基地编号 as its id, and the ampersands are HTML-encoded in the
            // markup.
            Assert.Contains("DA_ManagerInfo_Add.aspx?type=7&amp;flag=edit&amp;id=LJA", c.Html);
            c.PostBack(page, Values("txtSearch", "列表基地", "__EVENTTARGET", "btnNextPage", "__EVENTARGUMENT", ""));
            Assert.Contains("列表基地P<", c.Html);

            // Delete-all clears every DA_BaseCode row, not just those matching the search.
            c.PostBack(page, Values("btnDeleteAll", "全部删除"));
            Assert.Contains("删除成功", c.Html);
            Assert.Equal(0, site.Sql("select * from DA_BaseCode").Rows.Count);
            c.PostBack(page, Values("ImportBtn", "批量导入"));
            // Only the part after the last '/' of Location is compared, so a relative or an
            // absolute redirect both pass. When the text has no '/', LastIndexOf gives -1, the
            // start is 0, and the whole string is compared.
            Assert.Equal("DA_BaseInfoManeger_Batch.aspx?type=7", c.Last.Headers.Location.ToString().Substring(c.Last.Headers.Location.ToString().LastIndexOf('/') + 1));
        }

        [Fact]
        public void BaseCodesOfEachTypeAreAddedAndEdited()
        {
            var c = Admin();
            // The type query value picks the table: 6 departments, 1 majors, 2 major directions, 3
            // courses, 5 classes and 7 bases. The order below matters because each later add
            // refers to codes made by an earlier one.
            string add = "/teacher/DA_ManagerInfo_Add.aspx?flag=add&type=";
            c.Get(add + "6");
            c.PostBack(add + "6", Values("txtID", "AD1", "txtName", "添加部门", "btnSave", "保存"));
            Assert.Contains("数据添加成功", c.Html);
            Assert.Contains("SaveCallBack", c.Html);
            Assert.Equal("添加部门", site.Sql("select 部门名称 from 部门代码 where 部门代码 = 'AD1'").Rows[0][0]);

            c.Get(add + "1");
            c.PostBack(add + "1", Values("txtID", "AD101", "txtName", "添加专业", "ddlerjiyuanxi", "AD1", "btnSave", "保存"));
            // The department picked in ddlerjiyuanxi is stored as the major's TwoDepartmentID.
            Assert.Equal("AD1", site.Sql("select TwoDepartmentID from DA_DisciplineInfo where 专业代码 = 'AD101'").Rows[0][0]);

            site.Sql("insert into [2015_专业库表] (专业大类代码, 专业大类名称, 专业小类代码, 专业小类名称, 专业代码, 专业名称) values ('98', N'添加大类', '9801', N'添加小类', '980101', N'添加库专业')");
            // These Ajax calls feed the cascading lists: the subclasses under 大类 98 come back as
            // "9801 添加小类", and the major list returns the library major's name.
            Assert.Contains("9801 添加小类", c.Ajax(add + "2", Values("flag", "getlist_dalei", "daleidaima", "98")));
            Assert.Contains("添加库专业", c.Ajax(add + "2", Values("flag", "getlist_zhuanyedaima", "daleidaima", "98", "xiaoleidaima", "9801", "zhuanyedaima", "980101")));
            c.Get(add + "2");
            // The h_ fields carry the subclass, code and name the page's script would otherwise
            // fill in from the Ajax lists.
            c.PostBack(add + "2", Values("txtID", "AD10101", "txtName", "添加方向", "ddlerjiyuanxi", "AD1", "ddl_zhuanye_dalei", "98",
                "h_zhuanyexiaolei", "9801", "h_zhuanyedaima", "980101", "h_zhuanyemingcheng", "添加库专业", "btnSave", "保存"));
            Assert.Contains("数据添加成功", c.Html);
            // The direction stores the library major's code and name, 980101 and 添加库专业, not the
            // school major AD101.
            var aspect = site.Sql("select 所属专业代码, 所属专业名称, 专业小类 from DA_DisciplineAspect where 专业方向代码 = 'AD10101'").Rows[0];
            Assert.Equal("980101", aspect[0]);
            Assert.Equal("添加库专业", aspect[1]);

            c.Get(add + "3");
            // The first postback only raises ddlDis's change event, which fills ddlAsp with
            // directions under 980101; the save that follows picks AD10101 from it.
            c.PostBack(add + "3", Values("ddlDis", "980101", "__EVENTTARGET", "ddlDis", "__EVENTARGUMENT", ""));
            Assert.Contains("value=\"AD10101\"", c.Html);
            c.PostBack(add + "3", Values("txtID", "ADC1", "txtName", "添加课程", "ddlDis", "980101", "ddlAsp", "AD10101", "ddlSKNJ", "2016级", "btnSave", "保存"));
            Assert.Contains("数据添加成功", c.Html);
            // The course's numeric ID is kept because type 3 is edited by ID, while type 7 is
            // edited by 基地编号.
            var course = site.Sql("select ID, 专业方向代码, 所属专业名称, 授课年级 from DA_LessionInfo where 课程代码 = 'ADC1'").Rows[0];
            Assert.Equal("AD10101", course[1]);
            Assert.Equal("添加库专业", course[2]);
            Assert.Equal("2016级", course[3]);

            c.Get(add + "5");
            c.PostBack(add + "5", Values("txtID", "ADBJ1", "txtName", "添加班级", "ddlZhuanyefangxiang", "AD10101", "stuNo", "ADS001", "stuName", "添加学生", "btnSave", "保存"));
            Assert.Equal("AD10101", site.Sql("select DisciplineAspect from 班级代码 where 学生学号 = 'ADS001'").Rows[0][0]);

            c.Get(add + "7");
            c.PostBack(add + "7", Values("txtID", "ADJD1", "txtName", "添加基地", "ddlerjiyuanxi", "AD1", "btnSave", "保存"));
            Assert.Equal("添加基地", site.Sql("select 基地名称 from DA_BaseCode where 基地编号 = 'ADJD1'").Rows[0][0]);

            string edit = "/teacher/DA_ManagerInfo_Add.aspx?type=7&flag=edit&id=ADJD1";
            Assert.Contains("value=\"添加基地\"", c.Get(edit));
            c.PostBack(edit, Values("txtName", "改名基地", "btnEdit", "修改"));
            Assert.Contains("数据修改成功", c.Html);
            Assert.Equal("改名基地", site.Sql("select 基地名称 from DA_BaseCode where 基地编号 = 'ADJD1'").Rows[0][0]);

            edit = "/teacher/DA_ManagerInfo_Add.aspx?type=3&flag=edit&id=" + course[0];
            Assert.Contains("value=\"添加课程\"", c.Get(edit));
            c.PostBack(edit, Values("txtName", "改名课程", "btnEdit", "修改"));
            Assert.Contains("数据修改成功", c.Html);
            Assert.Equal("改名课程", site.Sql("select 课程名称 from DA_LessionInfo where ID = " + course[0]).Rows[0][0]);
        }

        [Fact]
        public void BaseCodeAddRefusesEmptyFieldsTakenCodesAndMissingRows()
        {
            // CK1 and CK101 are the codes the adds below try to take again.
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('CK1', N'查重部门'); insert into DA_DisciplineInfo (专业代码, 专业名称, TwoDepartmentID) values ('CK101', N'查重专业', 'CK1')");
            var c = Admin();
            string add = "/teacher/DA_ManagerInfo_Add.aspx?flag=add&type=";
            c.Get(add + "6");
            // An empty code is refused with its own message, before any row is written.
            c.PostBack(add + "6", Values("txtID", "", "txtName", "空代码部门", "btnSave", "保存"));
            Assert.Contains("请填写部门代码", c.Html);
            c.PostBack(add + "6", Values("txtID", "CK1", "txtName", "又一部门", "btnSave", "保存"));
            Assert.Contains("数据提交失败-已经存在[CK1]部门代码", c.Html);
            // No department named 又一部门 exists, so the refused add wrote nothing.
            Assert.Equal(0, site.Sql("select * from 部门代码 where 部门名称 = N'又一部门'").Rows.Count);

            c.Get(add + "1");
            c.PostBack(add + "1", Values("txtID", "CK101", "txtName", "又一专业", "ddlerjiyuanxi", "CK1", "btnSave", "保存"));
            Assert.Contains("数据提交失败-已经存在[CK101]专业代码", c.Html);
            Assert.Equal("查重专业", site.Sql("select 专业名称 from DA_DisciplineInfo where 专业代码 = 'CK101'").Rows[0][0]);

            c.Get(add + "5");
            // A class posted with an empty student number is refused, and no class row is written.
            c.PostBack(add + "5", Values("txtID", "CKBJ", "txtName", "查重班级", "stuNo", "", "stuName", "查重学生", "btnSave", "保存"));
            Assert.Contains("请填写学号", c.Html);
            Assert.Equal(0, site.Sql("select * from 班级代码 where 班级代码 = 'CKBJ'").Rows.Count);

            // Editing a base code that does not exist answers with a message naming the requested
            // 基地编号.
            Assert.Contains("基地编号为：CKNONE的相关信息不存在", c.Get("/teacher/DA_ManagerInfo_Add.aspx?type=7&flag=edit&id=CKNONE"));
        }

        [Fact]
        public void BaseCodesAreImportedFromTheirTemplates()
        {
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('IM1', N'导入部门'); insert into DA_Authority (职务, 工作机构, 内容) values (N'导入职务', N'导入机构', '')");
            // 角色 is not set by the insert, so its value is read back instead and later used as the
            // role number in the collector import.
            string role = site.Sql("select 角色 from DA_Authority where 工作机构 = N'导入机构'").Rows[0][0].ToString();
            var c = Admin();
            string batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=1";
            c.Get(batch);
            Assert.Contains("专业代码维护", c.Html);
            Assert.Contains("../Template/专业信息批量维护.xls", c.Html);
            // The freshly seeded IM1 shows up in the template's 二级部门院系 sheet after the page load,
            // so the template on disk reflects the current departments.
            Assert.Contains("IM1|导入部门|", Cells(File.ReadAllBytes(Path.Combine(site.WebDir, "Template/专业信息批量维护.xls")), "二级部门院系"));
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "majors.xls",
                Xls("专业代码批量维护", new[] { "专业代码", "专业名称", "二级部门院系代码" }, new[] { "IM101", "导入专业", "IM1" }));
            Assert.Contains("数据导入成功", c.Html);
            Assert.Equal("导入专业", site.Sql("select 专业名称 from DA_DisciplineInfo where 专业代码 = 'IM101' and TwoDepartmentID = 'IM1'").Rows[0][0]);

            batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=2";
            c.Get(batch);
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "aspects.xls",
                Xls("专业方向批量维护", new[] { "专业方向代码", "专业方向名称", "所属专业代码", "所属专业名称", "二级部门院系代码" }, new[] { "IM10101", "导入方向", "IM101", "导入专业", "IM1" }));
            Assert.Contains("数据导入成功", c.Html);
            Assert.Equal("导入方向", site.Sql("select 专业方向名称 from DA_DisciplineAspect where 专业方向代码 = 'IM10101'").Rows[0][0]);

            batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=4&status=0";
            c.Get(batch);
            Assert.Contains("导入机构|", Cells(File.ReadAllBytes(Path.Combine(site.WebDir, "Template/采集人员信息批量维护.xls")), "角色-附件"));
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "collectors.xls",
                Xls("采集人员", new[] { "姓名", "用户名", "角色编号", "联系电话", "二级部门院系" }, new[] { "导入采集员", "im_collector", role, "13800000000", "导入部门" }));
            Assert.Contains("数据导入成功", c.Html);
            // The collector becomes a [User] row with UserType 3 and the department name, plus a
            // DA_RoleConfig row whose 教工编号 is the user's UserID.
            var user = site.Sql("select U.UserType, U.ErJiYuanxi, R.角色 from [User] U inner join DA_RoleConfig R on R.教工编号 = U.UserID where U.LoginName = 'im_collector'").Rows[0];
            // Convert.ToInt32 lets the check pass whatever integer type the column is read as.
            Assert.Equal(3, Convert.ToInt32(user[0]));
            Assert.Equal("导入部门", user[1]);
            Assert.Equal(role, user[2].ToString());

            batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=4&status=1";
            c.Get(batch);
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "auditors.xls",
                Xls("审核人员", new[] { "姓名", "用户名", "审核级别", "二级部门院系", "工作机构" }, new[] { "导入审核员", "im_auditor", "一级审核", "", "导入机构" }));
            Assert.Contains("数据导入成功", c.Html);
            user = site.Sql("select AuditLevel, DepName from [User] where LoginName = 'im_auditor'").Rows[0];
            // 一级审核 is stored as AuditLevel 1, and the 工作机构 ends up in DepName.
            Assert.Equal(1, Convert.ToInt32(user[0]));
            Assert.Equal("导入机构", user[1]);
        }

        [Fact]
        public void BaseCodesAreExportedAndThe2015MajorListWritten()
        {
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('EX1', N'导出部门'); insert into [2015_专业库表] (专业大类代码, 专业大类名称, 专业小类代码, 专业小类名称, 专业代码, 专业名称) values ('97', N'导出大类', '9701', N'导出小类', '970101', N'导出库专业')");
            var c = Admin();
            string batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=6";
            c.Get(batch);
            c.PostBack(batch, Values("__EVENTTARGET", "LinkButton1", "__EVENTARGUMENT", ""));
            // Exported department rows come out as code followed by name.
            Assert.Contains("EX1|导出部门|", Cells(Download(c)));

            batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=2";
            c.Get(batch);
            c.PostBack(batch, Values("__EVENTTARGET", "LinkButton2", "__EVENTARGUMENT", ""));
            // LinkButton2 rewrites the 2015 major file on disk and answers with a script that
            // sends the browser to it, not with an attachment.
            Assert.Contains("window.location.href='/Template/2015版新专业代码.xls'", c.Html);
            Assert.Contains("97|导出大类|9701|导出小类|970101|导出库专业|", Cells(File.ReadAllBytes(Path.Combine(site.WebDir, "Template/2015版新专业代码.xls")), "2015版新专业代码"));
        }

        [Fact]
        public void BatchImportRefusesWrongFilesAndBadRowsAndUndoesThePartDone()
        {
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('RB0', N'回滚旧部门')");
            var c = Admin();
            string batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=6";
            c.Get(batch);
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "", new byte[0]);
            Assert.Contains("请选择文件!", c.Html);
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "departments.txt", new byte[] { 1, 2, 3 });
            Assert.Contains("请选择合适的EXCEL表格", c.Html);
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "departments.xls",
                Xls("部门", new[] { "部门代码", "二级部门院系名称" }, new[] { "RB1", "回滚新部门" }, new[] { "RB0", "回滚重复部门" }, new[] { "RB2", "" }));
            Assert.Contains("第2行数据重复；第3行数据格式不正确；", c.Html);
            // Valid RB1 is gone too, so one bad row undoes the whole batch.
            Assert.Equal(0, site.Sql("select * from 部门代码 where 部门代码 in ('RB1', 'RB2')").Rows.Count);
            // Headers that differ from the template are refused before any row is checked.
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "departments.xls", Xls("部门", new[] { "代码", "名称" }, new[] { "RB3", "错模板部门" }));
            Assert.Contains("模板错误请检查模板", c.Html);

            batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=4&status=0";
            c.Get(batch);
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "collectors.xls",
                Xls("采集人员", new[] { "姓名", "用户名", "角色编号", "联系电话", "二级部门院系" }, new[] { "无部门采集员", "rb_nodep", "1", "", "没有的部门" }));
            // A department name not in 部门代码 is refused, and no user is left behind.
            Assert.Contains("第1行二级部门院系不存在；", c.Html);
            Assert.Equal(0, site.Sql("select * from [User] where LoginName = 'rb_nodep'").Rows.Count);

            batch = "/teacher/DA_BaseInfoManeger_Batch.aspx?type=4&status=1";
            c.Get(batch);
            c.PostBackFile(batch, Values("btnSave", "导入"), "fu_Files", "auditors.xls",
                Xls("审核人员", new[] { "姓名", "用户名", "审核级别", "二级部门院系", "工作机构" }, new[] { "rb_auditor", "rb_auditor", "一级审核", "", "没有的机构" }));
            // An auditor whose 工作机构 matches no DA_Authority row is reported as an unknown role
            // name.
            Assert.Contains("第1行角色名称不存在；", c.Html);
            Assert.Equal(0, site.Sql("select * from [User] where LoginName = 'rb_auditor'").Rows.Count);
        }

        [Fact]
        public void BaseDataMenuChecksWhichTablesHoldDataAndRefreshesTheTemplates()
        {
            // A course row makes the menu report lessInfo as True.
            site.Sql("insert into DA_LessionInfo (课程代码, 课程名称) values ('MENU1', N'菜单课程')");
            var c = Admin();
            Assert.Contains("/teacher/menu.aspx?t=3", c.Get("/teacher/left.aspx"));
            string template = Path.Combine(site.WebDir, "Template/基地信息批量维护.xls");
            // The template is overwritten with text that is not a workbook, so the byte comparison
            // below proves the menu load replaced it.
            File.WriteAllText(template, "not a workbook");
            c.Get("/teacher/menu.aspx?t=3");
            Assert.Contains("\"lessInfo\":\"True\"", c.Html);
            Assert.Contains("\"school\":\"True\"", c.Html);
            // After the menu load the template equals the blank copy under Template/EmptyExcel
            // byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(site.WebDir, "Template/EmptyExcel/基地信息批量维护.xls")), File.ReadAllBytes(template));

            c.Get("/teacher/menu.aspx?t=4");
            // Menu t=4 answers with a redirect to the school page instead of a menu.
            Assert.EndsWith("/teacher/SchoolInfo_Manager.aspx", c.Last.Headers.Location.ToString());
            c.Get("/teacher/DA_BaseInfoManeger_Batch.aspx");
            // The batch page without a type query value redirects back to the base-data menu.
            Assert.EndsWith("/teacher/menu.aspx?t=3", c.Last.Headers.Location.ToString());
        }

        [Fact]
        public void MajorLibraryIsBrowsedPagedAndExported()
        {
            // i.ToString("00") gives two-digit codes: i = 3 makes 960103, so the sixteen codes run
            // from 960100 to 960115.
            for (int i = 0; i < 16; i++)
                site.Sql("insert into [2015_专业库表] (专业大类代码, 专业大类名称, 专业小类代码, 专业小类名称, 专业代码, 专业名称) values ('96', N'库大类', '9601', N'库小类', '9601" + i.ToString("00") + "', N'库专业" + Letter(i) + "')");
            var c = Admin();
            string page = "/teacher/zhuanyeku_list.aspx?type=2015_专业库表";
            Assert.Contains("/teacher/zhuanyeku_list.aspx?type=2015_专业库表", c.Get("/teacher/menu.aspx?t=3"));
            // The Ajax list for page index 2 contains 库专业A, while the first page served by GET
            // shows P and not A.
            Assert.Contains("\"专业名称\":\"库专业A\"", c.Ajax(page, Values("flag", "getlist", "pageindex", "2", "tablename", "2015_专业库表")));
            c.Get(page);
            Assert.Contains("<th>专业名称</th>", c.Html);
            Assert.Contains("库专业P<", c.Html);
            Assert.DoesNotContain("库专业A<", c.Html);

            // The export holds both A and P, so it is not limited to one page.
            c.PostBack(page, Values("btnUpload", "导出Excel"));
            string cells = Cells(Download(c));
            Assert.Contains("|库专业A|", cells);
            Assert.Contains("|库专业P|", cells);

            // A type value that is not a plain table name yields no table rows at all.
            Assert.DoesNotContain("<tr><td>", c.Get("/teacher/zhuanyeku_list.aspx?type=" + Uri.EscapeDataString("User] where 1=1;--")));
            // A client that has not signed in gets none of the library data.
            Assert.DoesNotContain("库专业", site.Client().Get(page));
        }

        [Fact]
        public void SchoolCodeIsSetOnceThenLockedAndTheYearSaved()
        {
            string year = DateTime.Now.Year.ToString();
            var c = Admin();
            try
            {
                // An empty school code is the state in which the code may still be set.
                site.Sql("update 当前学校 set CurrentSchoolID = ''");
                Assert.Contains("/teacher/SchoolInfo_Manager.aspx", c.Get("/teacher/left.aspx"));
                c.Get("/teacher/SchoolInfo_Manager.aspx");
                Assert.DoesNotContain("禁止再次修改", c.Html);
                c.PostBack("/teacher/SchoolInfo_Manager.aspx", Values("txtID", "13579", "ddlYear", year, "btnSave", "保存"));
                Assert.Contains("学校信息已经保存", c.Html);
                var row = site.Sql("select CurrentSchoolID, CurrentYear from 当前学校").Rows[0];
                Assert.Equal("13579", row[0]);
                Assert.Equal(year, row[1]);

                c.Get("/teacher/SchoolInfo_Manager.aspx");
                Assert.Contains("已维护学校代码,禁止再次修改", c.Html);
                // Pulls out just the txtID input tag, so the value and readonly checks look at
                // that one element.
                string box = Regex.Match(c.Html, "<input[^>]*name=\"txtID\"[^>]*>").Value;
                Assert.Contains("value=\"13579\"", box);
                Assert.Contains("readonly", box, StringComparison.OrdinalIgnoreCase);
                // Posting a new code and year still reports success: the code stays 13579 while
                // the year changes to 2024, so the lock covers only the code.
                c.PostBack("/teacher/SchoolInfo_Manager.aspx", Values("txtID", "77777", "ddlYear", "2024", "btnSave", "保存"));
                Assert.Contains("学校信息已经保存", c.Html);
                row = site.Sql("select CurrentSchoolID, CurrentYear from 当前学校").Rows[0];
                Assert.Equal("13579", row[0]);
                Assert.Equal("2024", row[1]);
            }
            finally
            {
                // Puts back code 10000 and year 2024, the same values the later finally block
                // re-inserts when the row is missing.
                site.Sql("update 当前学校 set CurrentSchoolID = '10000', CurrentYear = '2024'");
            }
        }

        [Fact]
        public void CollectionIsStartedStoppedAndItsStopTimeSaved()
        {
            var c = Admin();
            try
            {
                Assert.Contains("/teacher/DataLock.aspx", c.Get("/teacher/left.aspx"));
                Assert.Contains("数据采集未开启", c.Get("/teacher/DataLock.aspx"));
                // A stop time far in the future passes the check that it is not earlier than now.
                c.PostBack("/teacher/DataLock.aspx", Values("txtTime", "2099-06-30 18:00:00", "btnStart", "开始采集"));
                Assert.Contains("数据采集已经开始", c.Html);
                var row = site.Sql("select ReadOnly, PrestopTime from 当前学校").Rows[0];
                // Starting collection sets ReadOnly to "w"; stopping sets it back to "r".
                Assert.Equal("w", row[0]);
                Assert.Equal(new DateTime(2099, 6, 30, 18, 0, 0), Convert.ToDateTime(row[1]));

                Assert.Contains("数据采集进行中", c.Get("/teacher/DataLock.aspx"));
                // The saved stop time is shown again as yyyy-MM-dd HH:mm:ss.
                Assert.Contains("2099-06-30 18:00:00", c.Html);
                // A new stop time can be saved while collection runs, as long as it is still in
                // the future.
                c.PostBack("/teacher/DataLock.aspx", Values("txtTime", "2098-01-02 08:00:00", "btnTime", "保存停止时间"));
                Assert.Contains("停止采集时间已经保存", c.Html);
                Assert.Equal(new DateTime(2098, 1, 2, 8, 0, 0), Convert.ToDateTime(site.Sql("select PrestopTime from 当前学校").Rows[0][0]));

                c.Get("/teacher/DataLock.aspx");
                c.PostBack("/teacher/DataLock.aspx", Values("txtTime", "2098-01-02 08:00:00", "btnStop", "停止采集"));
                Assert.Contains("数据采集已经结束", c.Html);
                Assert.Equal("r", site.Sql("select ReadOnly from 当前学校").Rows[0][0]);
            }
            finally
            {
                // Resetting to "r" and a null stop time is what the next test relies on when it
                // expects PrestopTime to be DBNull.
                site.Sql("update 当前学校 set ReadOnly = 'r', PrestopTime = null");
            }
        }

        [Fact]
        public void CollectionSwitchRefusesAPastStopTimeAndAMissingSchool()
        {
            var c = Admin();
            try
            {
                c.Get("/teacher/DataLock.aspx");
                // A past stop time is refused both when starting and when only saving the time.
                c.PostBack("/teacher/DataLock.aspx", Values("txtTime", "2001-01-01 00:00:00", "btnStart", "开始采集"));
                Assert.Contains("停止采集时间不能早于当前时间", c.Html);
                c.PostBack("/teacher/DataLock.aspx", Values("txtTime", "2001-01-01 00:00:00", "btnTime", "保存停止时间"));
                Assert.Contains("停止采集时间不能早于当前时间", c.Html);
                var row = site.Sql("select ReadOnly, PrestopTime from 当前学校").Rows[0];
                Assert.Equal("r", row[0]);
                // Both refusals leave the row as it was: still read-only and with no stop time.
                Assert.Equal(DBNull.Value, row[1]);

                // With no school row, the collection page answers with a script that sends the
                // browser to the school page.
                site.Sql("delete from 当前学校");
                Assert.Contains("window.location.href='SchoolInfo_Manager.aspx?type=0'", c.Get("/teacher/DataLock.aspx"));
            }
            finally
            {
                // Re-inserts the school row only if it is missing, so a failure before the delete
                // does not create a second row.
                site.Sql("if not exists (select * from 当前学校) insert into 当前学校 (CurrentSchoolID, CurrentYear, ReadOnly, Bulletin) values ('10000', '2024', 'r', '')");
            }
        }

        [Fact]
        public void CollectionTimeWindowsAreListedAndEdited()
        {
            // The times are seeded in the past so that the edit below visibly changes them.
            site.Sql("insert into DB_DateTime (sign, 名称, statrtime, endtime) values ('9', N'测试时间段', '1990-01-01', '2000-12-31')");
            string id = site.Sql("select ID from DB_DateTime where 名称 = N'测试时间段'").Rows[0][0].ToString();
            var c = Admin();
            Assert.Contains("/teacher/datatime.aspx", c.Get("/teacher/left.aspx"));
            string list = c.Get("/teacher/datatime.aspx");
            Assert.Contains("测试时间段", list);
            // The list links each window to its edit page by ID.
            Assert.Contains("editdatetime.aspx?id=" + id, list);

            string edit = "/teacher/editdatetime.aspx?id=" + id;
            Assert.Contains("value=\"1990-01-01\"", c.Get(edit));
            c.PostBack(edit, Values("statrtime", "1995-01-01", "endtime", "2030-12-31", "btnedit", "修改"));
            Assert.Contains("修改成功", c.Html);
            var row = site.Sql("select statrtime, endtime from DB_DateTime where ID = " + id).Rows[0];
            // Assert.Equal compares as objects here, so it passes only if the column comes back as
            // text equal to "1995-01-01".
            Assert.Equal("1995-01-01", row[0]);
            Assert.Equal("2030-12-31", row[1]);

            // For an ID that does not exist, the statrtime input is rendered with no value
            // attribute.
            Assert.DoesNotContain("value=\"", Regex.Match(c.Get("/teacher/editdatetime.aspx?id=987654"), "<input[^>]*name=\"statrtime\"[^>]*>").Value);
        }

        [Fact]
        public void CourseManagementPagesAreServed()
        {
            var c = Admin();
            Assert.Contains("/teacher/LessionManager.aspx", c.Get("/teacher/menu.aspx?t=3"));
            string page = c.Get("/teacher/LessionManager.aspx");
            // The course page links to the type 3 base-code list and to the performance details
            // page.
            Assert.Contains("DA_BaseInfoManeger.aspx?type=3", page);
            Assert.Contains("CoursePerformanceDetails.aspx", page);
            Assert.Contains("课程表现详情", c.Get("/teacher/CoursePerformanceDetails.aspx"));
            Assert.Contains("/loginpre.aspx", site.Client().Get("/teacher/CoursePerformanceDetails.aspx"));
        }
    }
}
