/*
 * Exercises the administrator pages against the shared database. The helpers User, Role, Form,
 * Team and StaffRow seed rows with SQL and read the new key back by name. Xls builds .xls uploads
 * with NPOI, Target picks postback targets or button names out of returned HTML, and V turns
 * alternating name/value arguments into form fields. A test usually seeds rows, signs in as admin,
 * fetches a page, posts back, and checks both the message in the HTML and the resulting rows.
 * Names mostly start with "ar" or use distinct numbers, but ClearingRoles empties DA_Authority and
 * one staff test empties 人员基本情况信息表.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>The administrator's pages for accounts, roles, permissions, staff records and classes (teams).</summary>
    [Collection("site")]
    public class AccountsRolesTests
    {
        /// <summary>
        /// This is the shared fixture injected by xUnit for the "site" collection.
        /// </summary>
        readonly SiteFixture site;
        public AccountsRolesTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// This is the stored LoginPassWord value for seeded users. Accounts seeded with it are
        /// signed into with 123456, and a password reset must store this same value.
        /// </summary>
        const string Pw123456 = "14e1b600b1fd579f47433b88e8d85291";


        /// <summary>
        /// Returns the first column of the first row as text. A NULL gives "" (DBNull.ToString),
        /// and a query with no rows throws.
        /// </summary>
        string Scalar(string sql) { return site.Sql(sql).Rows[0][0].ToString(); }

        /// <summary>
        /// Each call asks site.Client() again and signs in as admin/123456.
        /// </summary>
        SiteClient Admin() { return site.Client().SignIn("admin", "123456"); }

        /// <summary>A user with password 123456; returns its UserID.</summary>
        string User(string login, string name, int type, string erji = "")
        {
            // Every user starts with UserSate 2, AuditLevel 0 and TeamID 0. erji fills ErJiYuanxi,
            // which the department-based pages filter on. The UserID is read back by login name.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, AuditLevel, TeamID, ErJiYuanxi) values (N'" + login + "', '" + Pw123456 + "', N'" + name + "', " + type + ", 2, 0, 0, N'" + erji + "')");
            return Scalar("select UserID from [User] where LoginName = N'" + login + "'");
        }

        /// <summary>A role (工作机构 name) whose forms are the given DA_FormInfo IDs; returns its 角色.</summary>
        string Role(string name, string content = "")
        {
            // 职务 is left empty, and 内容 takes the comma-joined DA_FormInfo IDs as given. max(角色)
            // returns the newest role of that name if several exist.
            site.Sql("insert into DA_Authority (职务, 工作机构, 内容, 角色职责描述) values ('', N'" + name + "', '" + content + "', N'描述')");
            return Scalar("select max(角色) from DA_Authority where 工作机构 = N'" + name + "'");
        }

        string Form(string no, string name)
        {
            // The display name is the name with 显示 appended, which is what pages show for a form.
            // orderno is always 1.
            site.Sql("insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, orderno) values (N'" + name + "', N'" + no + "', N'" + name + "显示', 1)");
            return Scalar("select max(ID) from DA_FormInfo where 表单名称 = N'" + name + "'");
        }

        string Team(string name)
        {
            // Like Role, this returns the largest TeamID for the name, which is the newest if the
            // name repeats.
            site.Sql("insert into Team (TeamName) values (N'" + name + "')");
            return Scalar("select max(TeamID) from Team where TeamName = N'" + name + "'");
        }

        /// <summary>An .xls whose first sheet holds the rows (the first is the header).</summary>
        static byte[] Xls(params string[][] rows)
        {
            // HSSFWorkbook writes the binary .xls format, which is the type the import pages
            // accept.
            var wb = new HSSFWorkbook();
            ISheet sheet = wb.CreateSheet("Sheet1");
            for (int i = 0; i < rows.Length; i++)
            {
                IRow row = sheet.CreateRow(i);
                // Every cell is written as a string cell, so values such as "1" or "19800101"
                // arrive as text.
                for (int j = 0; j < rows[i].Length; j++) row.CreateCell(j).SetCellValue(rows[i][j]);
            }
            // The workbook is written into the MemoryStream and copied out with ToArray.
            using (var ms = new MemoryStream()) { wb.Write(ms); return ms.ToArray(); }
        }

        /// <summary>The __doPostBack target of the first link or the name of the first button named id after the text after.</summary>
        static string Target(string html, string after, string id)
        {
            // The search starts at the first occurrence of after. If after is absent, IndexOf
            // returns -1 and Substring throws.
            string rest = html.Substring(html.IndexOf(after));
            // Looks for a postback target that ends in "$" followed by id, with the quotes written
            // either as ' or as &#39;.
            var m = Regex.Match(rest, "__doPostBack\\((?:&#39;|')([^&']*\\$" + id + ")(?:&#39;|')");
            // A plain button posts by name rather than through __doPostBack, so the fallback
            // returns the first name attribute ending in $id, such as "GridView1$ctl17$EditBtn".
            // It returns "" if neither pattern matches.
            return m.Success ? m.Groups[1].Value : Regex.Match(rest, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        static Dictionary<string, string> V(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            // Arguments are read as name/value pairs. An odd count throws at kv[i + 1], and a
            // repeated name keeps its last value.
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        [Fact]
        public void AdminMenuLinksTheAccountAndRolePages()
        {
            string left = Admin().Get("/teacher/left.aspx");
            // Every listed page must appear as an absolute href in the admin's left menu.
            foreach (string url in new[] { "/admin/AddTeacher.aspx", "/admin/AddAuditUser.aspx", "/admin/Authority.aspx", "/teacher/AdmeasurePurview.aspx",
                "/teacher/QueryPopedom.aspx", "/teacher/ImportSHUser.aspx", "/teacher/usermanagerinfo.aspx", "/aspx/teacher/ManageForTeam.aspx" })
                Assert.Contains("href=\"" + url + "\"", left);
        }

        [Fact]
        public void AddTeacherCreatesACollectorWithWorkUnitDepartmentAndDefaultPassword()
        {
            string role = Role("ar教务处");
            // The department appears in the ddl_erjiyuanxi choices, and the new role appears in
            // ddl_jg.
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('AR01', N'ar信息系')");
            var c = Admin();
            c.Get("/admin/AddTeacher.aspx");
            Assert.Contains("ar教务处", c.Html);
            Assert.Contains("ar信息系", c.Html);
            // ddl_jg is posted with the role's name here, whereas AddAuditUser posts the role
            // number.
            c.PostBack("/admin/AddTeacher.aspx", V("txtLoginId", "arcollect1", "txtRealname", "采集甲", "txtUserType", "2", "ddl_jg", "ar教务处", "ddl_erjiyuanxi", "ar信息系", "ddlUserState", "2", "btnSave", "保存"));
            Assert.Contains("添加成功", c.Html);
            DataRow u = site.Sql("select * from [User] where LoginName = 'arcollect1'").Rows[0];
            // The form sends txtUserType 2, but the stored UserType is 3.
            Assert.Equal("3", u["UserType"].ToString());
            Assert.Equal("2", u["UserSate"].ToString());
            Assert.Equal("ar教务处", u["DepName"]);
            Assert.Equal("ar信息系", u["ErJiYuanxi"]);
            // A new account without a password gets 123123, stored as double MD5.
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5("123123")), u["LoginPassWord"]);
            // The account is linked to the chosen role through a DA_RoleConfig row.
            Assert.Equal(role, Scalar("select 角色 from DA_RoleConfig where 教工编号 = " + u["UserID"]));
            // The new collector can sign in with 123123 and is redirected to the student index.
            Assert.Equal("/student/index.aspx", site.Client().SignIn("arcollect1", "123123").Last.Headers.Location.ToString());
        }

        [Fact]
        public void AddTeacherRefusesAnEmptyOrTakenLoginName()
        {
            var c = Admin();
            c.Get("/admin/AddTeacher.aspx");
            c.PostBack("/admin/AddTeacher.aspx", V("txtLoginId", "", "txtRealname", "无名", "txtUserType", "2", "ddlUserState", "2", "btnSave", "保存"));
            Assert.Contains("用户名不能为空", c.Html);
            // The page is fetched again before the second post, so that post starts from a clean
            // form.
            c.Get("/admin/AddTeacher.aspx");
            c.PostBack("/admin/AddTeacher.aspx", V("txtLoginId", "admin", "txtRealname", "重名", "txtUserType", "2", "ddlUserState", "2", "btnSave", "保存"));
            Assert.Contains("用户名'admin'已经存在", c.Html);
            // The admin login name stays unique.
            Assert.Equal("1", Scalar("select count(1) from [User] where LoginName = 'admin'"));
        }

        [Fact]
        public void TeacherListShowsCollectorsOrAuditorsAndSearchesPagesSwitchesAndDeletes()
        {
            User("tlcollect1", "列表采集甲", 3);
            // The auditor is inserted directly because it needs UserType 4 and AuditLevel 1, which
            // User() does not set.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, AuditLevel, TeamID) values (N'tlaudit1', '" + Pw123456 + "', N'列表审核甲', 4, 2, 1, 0)");
            var c = Admin();
            string list = "/admin/TeacherList.aspx?status=0";
            // status=1 lists auditors and status=0 lists collectors. Each search below must show
            // only the matching kind.
            c.Get("/admin/TeacherList.aspx?status=1");
            Assert.Contains("审核人员信息维护", c.Html);
            c.PostBack("/admin/TeacherList.aspx?status=1", V("txtSearchWord", "列表", "SearchBtn", "搜索"));
            Assert.Contains("tlaudit1", c.Html);
            Assert.DoesNotContain("tlcollect1", c.Html);
            // Button6 sorts by reporting unit, and the auditor stays in the list.
            c.PostBack("/admin/TeacherList.aspx?status=1", V("Button6", "按上报单位"));
            Assert.Contains("tlaudit1", c.Html);
            c.Get(list);
            Assert.Contains("采集人员信息维护", c.Html);
            c.PostBack(list, V("txtSearchWord", "列表", "SearchBtn", "搜索"));
            Assert.Contains("tlcollect1", c.Html);
            Assert.DoesNotContain("tlaudit1", c.Html);
            // btnState in the collector's row switches UserSate from 2 to 3.
            c.PostBack(list, V("__EVENTTARGET", Target(c.Html, "tlcollect1", "btnState"), "__EVENTARGUMENT", ""));
            Assert.Equal("3", Scalar("select UserSate from [User] where LoginName = 'tlcollect1'"));
            // The search is repeated so that the row and its btnState are in the HTML before the
            // state is switched back from 3 to 2.
            c.PostBack(list, V("txtSearchWord", "列表", "SearchBtn", "搜索"));
            c.PostBack(list, V("__EVENTTARGET", Target(c.Html, "tlcollect1", "btnState"), "__EVENTARGUMENT", ""));
            Assert.Equal("2", Scalar("select UserSate from [User] where LoginName = 'tlcollect1'"));
            c.PostBack(list, V("txtSearchWord", "列表", "SearchBtn", "搜索"));
            // btnDel in the row removes the account.
            c.PostBack(list, V("__EVENTTARGET", Target(c.Html, "tlcollect1", "btnDel"), "__EVENTARGUMENT", ""));
            Assert.Equal("0", Scalar("select count(1) from [User] where LoginName = 'tlcollect1'"));

            // Sixteen more collectors must push the list past one page.
            for (int i = 1; i <= 16; i++) User("tlpage" + i.ToString("00"), "分页采集", 3);
            c.Get(list);
            // Takes N from text such as "第1/2页", which gives "2".
            string pages = Regex.Match(c.Html, "/(\\d+)页").Groups[1].Value;
            Assert.NotEqual("1", pages);
            // btnLastPage must then show "第N/N页".
            c.PostBack(list, V("__EVENTTARGET", "btnLastPage", "__EVENTARGUMENT", ""));
            Assert.Contains("第" + pages + "/" + pages + "页", c.Html);
        }

        [Fact]
        public void TeacherInfoEditsAnAccountRefusesAnEmptyNameAndResetsThePassword()
        {
            Role("ar编辑角色");
            // This account is inserted with UserType 3 and the hash 'x', so only the reset below
            // can make it sign-in-able.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, AuditLevel, TeamID) values (N'tiedit1', 'x', N'编辑前', 3, 2, 0, 0)");
            var c = Admin();
            c.Get("/admin/TeacherList.aspx?status=0");
            c.PostBack("/admin/TeacherList.aspx?status=0", V("txtSearchWord", "tiedit1", "SearchBtn", "搜索"));
            // The edit link is taken from the search results, and &amp; is turned back into &.
            string edit = Regex.Match(c.Html, "href='(TeacherInfo.aspx\\?login=tiedit1[^']*)'").Groups[1].Value.Replace("&amp;", "&");
            Assert.Equal("TeacherInfo.aspx?login=tiedit1&status=0", edit);
            c.Get("/admin/" + edit);
            Assert.Contains("编辑前", c.Html);
            // With an empty real name the page refuses, and the stored name stays 编辑前.
            c.PostBack("/admin/" + edit, V("txtRealname", "", "ddl_jg", "ar编辑角色", "ddlUserState", "2", "btnSave", "保存"));
            Assert.Contains("真实姓名不能为空", c.Html);
            Assert.Equal("编辑前", Scalar("select UserName from [User] where LoginName = 'tiedit1'"));
            c.PostBack("/admin/" + edit, V("txtRealname", "编辑后", "ddl_jg", "ar编辑角色", "ddlUserState", "3", "btnSave", "保存"));
            Assert.Contains("信息修改成功", c.Html);
            DataRow u = site.Sql("select * from [User] where LoginName = 'tiedit1'").Rows[0];
            Assert.Equal("编辑后", u["UserName"]);
            Assert.Equal("ar编辑角色", u["DepName"]);
            Assert.Equal("3", u["UserSate"].ToString());

            // The account is set back to state 2 in the database before the reset and the sign-in
            // check.
            site.Sql("update [User] set UserSate = 2 where LoginName = 'tiedit1'");
            c.Get("/admin/" + edit);
            // btnReset stores 123456 and reports it on the page.
            c.PostBack("/admin/" + edit, V("btnReset", "重置密码"));
            Assert.Contains("密码重置成功，新密码为：123456", c.Html);
            Assert.Equal("/student/index.aspx", site.Client().SignIn("tiedit1", "123456").Last.Headers.Location.ToString());
        }

        [Fact]
        public void TheLinksToTeacherListLandOnTheList()
        {
            var c = Admin();
            string top = c.Get("/aspx/teacher/top.aspx");
            // The link next to 教师管理 in the top frame is resolved against top.aspx's own URL. The
            // host h is only a base for Uri resolution.
            string link = Regex.Match(top, "href=\"([^\"]*TeacherList.aspx)\"[^>]*>教师管理").Groups[1].Value;
            Assert.Equal("/admin/TeacherList.aspx", new Uri(new Uri("http://h/aspx/teacher/top.aspx"), link).AbsolutePath);
            foreach (var page in new[] { "/admin/AddTeacher.aspx", "/admin/AddAuditUser.aspx", "/admin/AddShareFile.aspx", "/teacher/DA_BaseInfoManeger_Batch.aspx?type=4&status=1" })
            {
                c.Get(page);
                // Every listed page's btnClose must redirect to the teacher list.
                c.PostBack(page, V("btnClose", "x"));
                // Location may be relative, so it is resolved against the page that sent it before
                // the path is compared.
                Uri to = new Uri(new Uri("http://h" + page), c.Last.Headers.Location);
                Assert.Equal("/admin/TeacherList.aspx", to.AbsolutePath);
                // Following the redirect must give a page that contains an h3 heading.
                Assert.Contains("<h3>", c.Get(to.PathAndQuery));
            }
        }

        [Fact]
        public void AddAuditUserTiesAFirstLevelAuditorToARoleAndASecondLevelOneToADepartment()
        {
            string role = Role("ar审核角色");
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('AR02', N'ar审核系')");
            var c = Admin();
            c.Get("/admin/AddAuditUser.aspx");
            // Level 1 ties the auditor to a role; here ddl_jg carries the role number.
            c.PostBack("/admin/AddAuditUser.aspx", V("txtLoginId", "araudit1", "txtRealname", "审核甲", "rbtAuditLevel", "1", "ddl_jg", role, "ddlUserState", "2", "btnSave", "保存"));
            Assert.Contains("用户添加成功", c.Html);
            DataRow u = site.Sql("select * from [User] where LoginName = 'araudit1'").Rows[0];
            Assert.Equal("4", u["UserType"].ToString());
            Assert.Equal("1", u["AuditLevel"].ToString());
            Assert.Equal("ar审核角色", u["DepName"]);
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5("123123")), u["LoginPassWord"]);
            Assert.Equal(role, Scalar("select 角色 from DA_RoleConfig where 教工编号 = " + u["UserID"]));

            c.Get("/admin/AddAuditUser.aspx");
            // Posting rbtAuditLevel 2 on its own re-renders the form with the department list,
            // which the level-2 submit below needs.
            c.PostBack("/admin/AddAuditUser.aspx", V("rbtAuditLevel", "2"));
            Assert.Contains("ar审核系", c.Html);
            // Level 2 takes a department instead of a role.
            c.PostBack("/admin/AddAuditUser.aspx", V("txtLoginId", "araudit2", "txtRealname", "审核乙", "rbtAuditLevel", "2", "ddl_erjiyuanxi", "ar审核系", "ddlUserState", "2", "btnSave", "保存"));
            Assert.Contains("用户添加成功", c.Html);
            u = site.Sql("select * from [User] where LoginName = 'araudit2'").Rows[0];
            Assert.Equal("2", u["AuditLevel"].ToString());
            Assert.Equal("ar审核系", u["ErJiYuanxi"]);
        }

        [Fact]
        public void AddAuditUserAsksForTheRoleOrTheDepartmentOfItsLevel()
        {
            var c = Admin();
            c.Get("/admin/AddAuditUser.aspx");
            c.PostBack("/admin/AddAuditUser.aspx", V("txtLoginId", "araudit3", "txtRealname", "审核丙", "rbtAuditLevel", "1", "ddl_jg", "", "ddlUserState", "2", "btnSave", "保存"));
            // At level 1 an empty role is refused.
            Assert.Contains("请选择对应角色名称!", c.Html);
            // Switches to level 2 first, so that the department list is on the page before the
            // empty department is submitted.
            c.PostBack("/admin/AddAuditUser.aspx", V("rbtAuditLevel", "2"));
            c.PostBack("/admin/AddAuditUser.aspx", V("txtLoginId", "araudit3", "txtRealname", "审核丙", "rbtAuditLevel", "2", "ddl_erjiyuanxi", "", "ddlUserState", "2", "btnSave", "保存"));
            Assert.Contains("请选择二级部门院系信息!", c.Html);
            // Neither refused submit inserts the user.
            Assert.Equal(0, site.Sql("select * from [User] where LoginName = 'araudit3'").Rows.Count);
        }

        [Fact]
        public void RolesAreListedSearchedPagedEditedAndDeleted()
        {
            // Sixteen roles with a shared prefix must need a second page; the first page shows 01
            // but not 16.
            for (int i = 1; i <= 16; i++) Role("ar分页角色" + i.ToString("00"));
            var c = Admin();
            c.Get("/admin/Authority.aspx");
            c.PostBack("/admin/Authority.aspx", V("txtSearch", "ar分页角色", "BtnSearch", "查询"));
            Assert.Contains("ar分页角色01<", c.Html);
            Assert.DoesNotContain("ar分页角色16<", c.Html);
            // The search text is posted again with btnNextPage so that paging stays inside the
            // filtered list.
            c.PostBack("/admin/Authority.aspx", V("txtSearch", "ar分页角色", "__EVENTTARGET", "btnNextPage", "__EVENTARGUMENT", ""));
            Assert.Contains("ar分页角色16<", c.Html);

            string id = Scalar("select 角色 from DA_Authority where 工作机构 = N'ar分页角色16'");
            // EditUserBtn is a plain button, so Target falls back to its name. Posting the name
            // with its caption clicks it, and the redirect carries the role and pageIndex=2.
            c.PostBack("/admin/Authority.aspx", V("txtSearch", "ar分页角色", Target(c.Html, "ar分页角色16<", "EditUserBtn"), "编辑人员"));
            Assert.EndsWith("/admin/AddUserRoleNew.aspx?RoleID=" + id + "&pageIndex=2", c.Last.Headers.Location.ToString());
            // ?pageIndex=2 opens the second page directly, so the row's buttons are in the HTML.
            c.Get("/admin/Authority.aspx?pageIndex=2");
            c.PostBack("/admin/Authority.aspx?pageIndex=2", V(Target(c.Html, "ar分页角色16<", "EditBtn"), "编辑角色"));
            Assert.EndsWith("/admin/AuthorityEdit.aspx?id=" + id + "&pageIndex=2", c.Last.Headers.Location.ToString());
            c.Get("/admin/Authority.aspx?pageIndex=2");
            // DeleteBtn removes the role row.
            c.PostBack("/admin/Authority.aspx?pageIndex=2", V(Target(c.Html, "ar分页角色16<", "DeleteBtn"), "删除"));
            Assert.Contains("删除成功!", c.Html);
            Assert.Equal(0, site.Sql("select * from DA_Authority where 角色 = " + id).Rows.Count);
        }

        [Fact]
        public void AuthorityEditCreatesAndEditsARoleByPickingItsForms()
        {
            string f1 = Form("AR-E1", "ar编辑表一"), f2 = Form("AR-E2", "ar编辑表二");
            var c = Admin();
            c.Get("/admin/AuthorityEdit.aspx");
            Assert.Contains("ar编辑表一显示", c.Html);
            // txtRoleIDList holds the chosen form IDs as a comma-joined list, and 内容 stores it
            // unchanged.
            c.PostBack("/admin/AuthorityEdit.aspx", V("txtRole", "ar新角色", "txtDescription", "新角色描述", "txtRoleIDList", f1 + "," + f2, "btnSave", "保存"));
            Assert.Contains("添加成功", c.Html);
            DataRow r = site.Sql("select * from DA_Authority where 工作机构 = N'ar新角色'").Rows[0];
            Assert.Equal(f1 + "," + f2, r["内容"]);
            Assert.Equal("新角色描述", r["角色职责描述"]);

            // The edit URL carries the role number and the list page to return to.
            string edit = "/admin/AuthorityEdit.aspx?id=" + r["角色"] + "&pageIndex=1";
            c.Get(edit);
            Assert.Contains("value=\"ar新角色\"", c.Html);
            c.PostBack(edit, V("txtRole", "ar改过的角色", "txtDescription", "改过的描述", "txtRoleIDList", f2, "btnSave", "保存"));
            // After an edit, the page redirects to the list page given in pageIndex.
            Assert.EndsWith("Authority.aspx?pageIndex=1", c.Last.Headers.Location.ToString());
            r = site.Sql("select * from DA_Authority where 角色 = " + r["角色"]).Rows[0];
            Assert.Equal("ar改过的角色", r["工作机构"]);
            Assert.Equal(f2, r["内容"]);
        }

        [Fact]
        public void AuthorityEditRefusesADuplicateRoleName()
        {
            Role("ar重复角色");
            string other = Role("ar另一角色");
            var c = Admin();
            c.Get("/admin/AuthorityEdit.aspx");
            // A new role with an existing name is refused.
            c.PostBack("/admin/AuthorityEdit.aspx", V("txtRole", "ar重复角色", "txtDescription", "", "txtRoleIDList", "", "btnSave", "保存"));
            Assert.Contains("保存失败!-数据有重复", c.Html);
            c.Get("/admin/AuthorityEdit.aspx?id=" + other);
            // Renaming another role to an existing name is refused as well.
            c.PostBack("/admin/AuthorityEdit.aspx?id=" + other, V("txtRole", "ar重复角色", "btnSave", "保存"));
            Assert.Contains("修改失败!-数据有重复", c.Html);
            // Both refusals leave exactly one row with that name.
            Assert.Equal("1", Scalar("select count(1) from DA_Authority where 工作机构 = N'ar重复角色'"));
        }

        [Fact]
        public void AddUserRoleShowsTheDepartmentTreeAndAddsAndRemovesMembers()
        {
            // User rows are grouped under DA_TwoDepartment names in the tree.
            site.Sql("insert into DA_TwoDepartment (二级代码, 二级院系) values ('AR03', N'ar树院系')");
            string u1 = User("artree1", "树甲", 3, "ar树院系"), u2 = User("artree2", "树乙", 3, "ar树院系");
            string role = Role("ar树角色");
            var c = Admin();
            string tree = c.Get("/admin/AddUserRole.aspx?RoleID=" + role);
            // The page embeds tree nodes as JSON-like text: a node for the department, and a user
            // node whose id is the UserID and which has a pId.
            Assert.Contains("\"name\": \"ar树院系\"", tree);
            Assert.Contains("{ \"id\": \"" + u1 + "\", \"pId\": \"", tree);
            // dataID is "true@" followed by comma-joined UserIDs, and it adds those users to the
            // role.
            c.Get("/admin/AddUserRole.aspx?RoleID=" + role + "&dataID=true@" + u1 + "," + u2);
            // Adding u1 again still leaves two rows, so no duplicate is created.
            c.Get("/admin/AddUserRole.aspx?RoleID=" + role + "&dataID=true@" + u1);
            Assert.Equal("2", Scalar("select count(1) from DA_RoleConfig where 角色 = " + role));
            tree = c.Get("/admin/AddUserRole.aspx?RoleID=" + role);
            // A member is rendered open and checked.
            Assert.Contains("\"name\": \"树甲\", \"open\": \"true\",\"checked\":\"true\"", tree);
            // "false@" removes only the listed user, which leaves u2.
            c.Get("/admin/AddUserRole.aspx?RoleID=" + role + "&dataID=false@" + u1);
            Assert.Equal(u2, Scalar("select 教工编号 from DA_RoleConfig where 角色 = " + role));
        }

        [Fact]
        public void AddUserRoleNewListsTheUsersOfADepartmentAndSetsTheirRole()
        {
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('AR04', N'ar勾选院系')");
            string u1 = User("archeck1", "勾选甲", 3, "ar勾选院系"), u2 = User("archeck2", "勾选乙", 3, "ar勾选院系");
            User("archeck3", "别系丙", 3, "ar别的院系");
            string role = Role("ar勾选角色");
            var c = Admin();
            // erji limits the list to one department, so 别系丙 in another department is left out.
            string page = "/admin/AddUserRoleNew.aspx?RoleID=" + role + "&erji=" + System.Uri.EscapeDataString("ar勾选院系");
            c.Get(page);
            Assert.Contains("所在位>>ar勾选院系", c.Html);
            Assert.Contains("勾选甲", c.Html);
            Assert.DoesNotContain("别系丙", c.Html);
            // The leading checkAll in the list adds no row: two UserIDs give a count of 2.
            c.Get("/admin/AddUserRoleNew.aspx?type=checkAll&RoleID=" + role + "&dataID=true@checkAll," + u1 + "," + u2);
            Assert.Equal("2", Scalar("select count(1) from DA_RoleConfig where 角色 = " + role));
            // A member's checkbox comes back checked.
            Assert.Contains("value='" + u1 + "' checked='checked'", c.Get(page));
            // "false@" with type=checkAll removes u2 and leaves u1 as the only member.
            c.Get("/admin/AddUserRoleNew.aspx?type=checkAll&RoleID=" + role + "&dataID=false@" + u2);
            Assert.Equal(u1, Scalar("select 教工编号 from DA_RoleConfig where 角色 = " + role));
        }

        [Fact]
        public void AdmeasurePurviewFindsAuditorsAndAddsAndRemovesTheirRoles()
        {
            string user = User("arassign1", "ar分配审核员", 4);
            string role = Role("ar分配角色");
            var c = Admin();
            string page = "/teacher/AdmeasurePurview.aspx";
            c.Get(page);
            Assert.Contains("ar分配角色", c.Html);
            // The search finds auditors by name. Each result links to TeacherTeams.aspx with the
            // UserID.
            c.PostBack(page, V("txtSeachUserName", "ar分配", "SeachUserBtn", "查询"));
            Assert.Contains("arassign1", c.Html);
            Assert.Contains("/TeacherTeams.aspx?login=" + user, c.Html);

            // PageMethod calls a static page method with a JSON body, and the answer comes back
            // wrapped in "d". AddUserRole answers with the UserID, an underscore and the user
            // name.
            Assert.Equal("{\"d\":\"" + user + "_ar分配审核员\"}", c.PageMethod(page, "AddUserRole", "{\"userid\":\"" + user + "\",\"roleid\":\"" + role + "\",\"username\":\"ar分配审核员\"}"));
            Assert.Equal(role, Scalar("select 角色 from DA_RoleConfig where 教工编号 = " + user));
            Assert.Contains("ar分配审核员", c.PageMethod(page, "getUserRole", "{\"roleid\":\"" + role + "\"}"));
            // The user's role list holds a delRole call with the UserID and the role.
            Assert.Contains("delRole(" + user + ", " + role + ")", c.PageMethod(page, "getUserRoleByUserID", "{\"userid\":\"" + user + "\"}"));
            // DelUserRole answers with the role, an underscore and the UserID, then removes the
            // link.
            Assert.Equal("{\"d\":\"" + role + "_" + user + "\"}", c.PageMethod(page, "DelUserRole", "{\"userid\":\"" + user + "\",\"roleid\":\"" + role + "\"}"));
            Assert.Equal(0, site.Sql("select * from DA_RoleConfig where 教工编号 = " + user).Rows.Count);
        }

        [Fact]
        public void AdmeasurePurviewRefusesAFourthRole()
        {
            string user = User("arassign2", "ar多角色审核员", 4);
            // Gives the auditor three roles directly.
            for (int i = 1; i <= 3; i++) site.Sql("insert into DA_RoleConfig (教工编号, 角色) values (" + user + ", " + Role("ar多角色" + i) + ")");
            var c = Admin();
            string answer = c.PageMethod("/teacher/AdmeasurePurview.aspx", "AddUserRole", "{\"userid\":\"" + user + "\",\"roleid\":\"" + Role("ar多角色4") + "\",\"username\":\"x\"}");
            // A fourth role is refused with "duo", and the count stays at 3.
            Assert.Equal("{\"d\":\"duo\"}", answer);
            Assert.Equal("3", Scalar("select count(1) from DA_RoleConfig where 教工编号 = " + user));
        }

        [Fact]
        public void QueryPopedomLooksPermissionsUpByUserAndByForm()
        {
            string form = Form("AR-Q1", "ar查询表");
            string user = User("arquery1", "ar查询人", 3);
            // The role's 内容 is the single form ID.
            site.Sql("insert into DA_RoleConfig (教工编号, 角色) values (" + user + ", " + Role("ar查询角色", form) + ")");
            var c = Admin();
            string page = "/teacher/QueryPopedom.aspx";
            c.Get(page);
            // Mode 1 searches by user and shows the user's forms and roles.
            c.PostBack(page, V("RadioButtonList1", "1", "txtSeachUserName", "ar查询人", "SeachUserBtn", "查询"));
            Assert.Contains("ar查询表显示", c.Html);
            Assert.Contains("ar查询角色", c.Html);
            // Mode 2 searches by form number and lists the users who have that form through a
            // role.
            c.PostBack(page, V("RadioButtonList1", "2", "txtSeachUserName", "AR-Q1", "SeachUserBtn", "查询"));
            Assert.Contains("arquery1", c.Html);
            // An unknown form lists nobody.
            c.PostBack(page, V("RadioButtonList1", "2", "txtSeachUserName", "ar没有的表", "SeachUserBtn", "查询"));
            Assert.DoesNotContain("arquery1", c.Html);
        }

        [Fact]
        public void ImportSHUserImportsAuditorsOfBothLevels()
        {
            string role = Role("ar导入角色");
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('AR05', N'ar导入系')");
            // The header row is followed by a level-1 auditor, who carries a role name, and a
            // level-2 auditor, who carries a department name.
            byte[] xls = Xls(new[] { "登录名", "姓名", "审核级别", "角色", "二级部门院系" },
                new[] { "arimport1", "导入甲", "1", "ar导入角色", "" },
                new[] { "arimport2", "导入乙", "2", "", "ar导入系" });
            var c = Admin();
            c.Get("/teacher/ImportSHUser.aspx");
            // The file part is named fu_Files, and btnSave triggers the import.
            c.PostBackFile("/teacher/ImportSHUser.aspx", V("btnSave", "导入"), "fu_Files", "auditors.xls", xls);
            Assert.Contains("导入数据成功", c.Html);
            DataRow u = site.Sql("select * from [User] where LoginName = 'arimport1'").Rows[0];
            Assert.Equal("4", u["UserType"].ToString());
            Assert.Equal("1", u["AuditLevel"].ToString());
            // Imported auditors get the default password 123123, like accounts added by hand.
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5("123123")), u["LoginPassWord"]);
            Assert.Equal(role, Scalar("select 角色 from DA_RoleConfig where 教工编号 = " + u["UserID"]));
            u = site.Sql("select * from [User] where LoginName = 'arimport2'").Rows[0];
            Assert.Equal("2", u["AuditLevel"].ToString());
            Assert.Equal("ar导入系", u["ErJiYuanxi"]);
        }

        [Fact]
        public void ImportSHUserRefusesAMissingOrWrongFileAndUnknownRolesOrDepartments()
        {
            var c = Admin();
            c.Get("/teacher/ImportSHUser.aspx");
            // An empty file name counts as no file chosen.
            c.PostBackFile("/teacher/ImportSHUser.aspx", V("btnSave", "导入"), "fu_Files", "", new byte[0]);
            Assert.Contains("请选择文件!", c.Html);
            // A .txt upload is refused as not Excel.
            c.PostBackFile("/teacher/ImportSHUser.aspx", V("btnSave", "导入"), "fu_Files", "auditors.txt", Encoding.UTF8.GetBytes("x"));
            Assert.Contains("请选择合适的EXCEL表格", c.Html);
            // A sheet with only the header row is refused as having no auditors.
            c.PostBackFile("/teacher/ImportSHUser.aspx", V("btnSave", "导入"), "fu_Files", "empty.xls", Xls(new[] { "登录名", "姓名", "审核级别", "角色", "二级部门院系" }));
            Assert.Contains("请先维护审核人员信息!", c.Html);
            byte[] xls = Xls(new[] { "登录名", "姓名", "审核级别", "角色", "二级部门院系" },
                new[] { "arimport3", "导入丙", "1", "ar没有的角色", "" },
                new[] { "arimport4", "导入丁", "2", "", "ar没有的系" });
            c.PostBackFile("/teacher/ImportSHUser.aspx", V("btnSave", "导入"), "fu_Files", "auditors.xls", xls);
            // Every row that names an unknown role or department is listed in one message, each
            // login followed by a comma, and none of them is inserted.
            Assert.Contains("用户名为：[arimport3,arimport4,] 导入数据失败", c.Html);
            Assert.Equal(0, site.Sql("select * from [User] where LoginName in ('arimport3', 'arimport4')").Rows.Count);
        }

        /// <summary>
        /// This is the 16-column header of the staff import sheet.
        /// </summary>
        static readonly string[] StaffHeader = { "所属系部", "教工号", "姓名", "性别", "出生年月", "民族", "学历", "学位", "专业技术职务等级", "专业技术职务名称",
            "行政所属专业代码主要", "行政所属专业名称主要", "行政所属专业代码次要", "行政所属专业名称次要", "行政所属专业代码其他", "行政所属专业名称其他" };

        static string[] Staff(string no, string name, string sex, string birth)
        {
            // The department, ethnicity, education and grade values match the codes inserted by
            // StaffCodes. Degree and the six major columns are empty.
            return new[] { "ar人事系", no, name, sex, birth, "ar族", "ar学历", "", "ar等级", "讲师", "", "", "", "", "", "" };
        }

        void StaffCodes()
        {
            // Both import tests call this, so it returns early once the department exists and the
            // codes are inserted only once. The four inserts go to the server as one batch.
            if (site.Sql("select * from 部门代码 where 部门名称 = N'ar人事系'").Rows.Count > 0) return;
            site.Sql("insert into 部门代码 (部门代码, 部门名称) values ('AR06', N'ar人事系');"
                + "insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'民族', N'ar族', N'ar族', 9);"
                + "insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内兼课学历', N'ar学历', N'ar学历', 9);"
                + "insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'专业技术职务等级', N'ar等级', N'ar等级', 9)");
        }

        [Fact]
        public void ImportUserInfoImportsStaffRecords()
        {
            StaffCodes();
            var c = Admin();
            c.Get("/teacher/importuserinfo.aspx");
            c.PostBackFile("/teacher/importuserinfo.aspx", V("btnImport", "导入"), "fu_Files", "staff.xls",
                Xls(StaffHeader, Staff("AR9001", "ar导入教师甲", "男", "19800101"), Staff("AR9002", "ar导入教师乙", "女", "19850615")));
            // Success comes back as a call to the page's sucessinfo() script.
            Assert.Contains("sucessinfo()", c.Html);
            DataRow r = site.Sql("select * from 人员基本情况信息表 where 教工号 = 'AR9002'").Rows[0];
            Assert.Equal("ar导入教师乙", r["姓名"]);
            Assert.Equal("ar人事系", r["所属系部"]);
            // The birth date is stored as the text given in the sheet.
            Assert.Equal("19850615", r["出生年月"]);
        }

        [Fact]
        public void ImportUserInfoImportsNothingWhenARowIsWrong()
        {
            StaffCodes();
            var c = Admin();
            c.Get("/teacher/importuserinfo.aspx");
            c.PostBackFile("/teacher/importuserinfo.aspx", V("btnImport", "导入"), "fu_Files", "staff.txt", Encoding.UTF8.GetBytes("x"));
            Assert.Contains("请选择合适的EXCEL表格", c.Html);
            // The second data row repeats the first row's number, has the sex 未知 and the birth
            // date 19801399, whose month 13 is invalid.
            c.PostBackFile("/teacher/importuserinfo.aspx", V("btnImport", "导入"), "fu_Files", "staff.xls",
                Xls(StaffHeader, Staff("AR9101", "ar错行甲", "男", "19800101"), Staff("AR9101", "ar错行乙", "未知", "19801399")));
            // Rows are numbered from 1 after the header, so every error is reported for 第2行.
            Assert.Contains("第2行教工号已经存在", c.Html);
            Assert.Contains("第2行性别错误", c.Html);
            Assert.Contains("第2行出生日期不符合规定", c.Html);
            // Because one row is wrong, the valid first row is not inserted either.
            Assert.Equal(0, site.Sql("select * from 人员基本情况信息表 where 教工号 = 'AR9101'").Rows.Count);
        }

        [Fact]
        public void RolesAreKeptThroughAnXls()
        {
            // The two forms 学校概况 and 培训项目 are expected to exist already; Scalar throws otherwise.
            string f1 = Scalar("select ID from DA_FormInfo where 表单名称 = N'学校概况'"), f2 = Scalar("select ID from DA_FormInfo where 表单名称 = N'培训项目'");
            // 内容 is stored with leading and trailing commas here.
            string role = Role("ar往返角色", "," + f1 + "," + f2 + ",");
            string page = "/teacher/DA_BaseInfoManeger_Role.aspx";
            string[] header = { "角色编号", "角色名称", "角色职责描述", "编辑权限" };
            var c = Admin();
            c.Get(page);
            Assert.Contains("href=\"/Template/角色批量维护.xls\"", c.Html);
            // LinkButton1 exports the roles as an Excel download.
            c.PostBack(page, V("__EVENTTARGET", "LinkButton1", "__EVENTARGUMENT", ""));
            Assert.Equal("application/vnd.ms-excel", c.Last.Content.Headers.ContentType.MediaType);
            ISheet sheet = new HSSFWorkbook(new MemoryStream(c.Last.Content.ReadAsByteArrayAsync().Result)).GetSheetAt(0);
            string[] exported = null;
            // Row 0 is the header. The exported row for this role is kept as number, name,
            // description and forms.
            for (int i = 1; i <= sheet.LastRowNum; i++)
                if (sheet.GetRow(i).GetCell(1).ToString() == "ar往返角色")
                    exported = new[] { sheet.GetRow(i).GetCell(0).ToString(), "ar往返角色", sheet.GetRow(i).GetCell(2).ToString(), sheet.GetRow(i).GetCell(3).ToString() };
            // The export writes the two forms as "表1.1、表2.1" and the description from Role().
            Assert.Equal(new[] { role, "ar往返角色", "描述", "表1.1、表2.1" }, exported);

            // 内容 is cleared, so the import below has to restore it.
            site.Sql("update DA_Authority set 内容 = '' where 角色 = " + role);
            c.Get(page);
            c.PostBackFile(page, V("btnSave", "导入"), "fu_Files", "roles.xls", Xls(header, exported));
            Assert.Contains("数据导入成功", c.Html);
            // The import writes the forms back as the plain list "f1,f2", without the outer
            // commas.
            Assert.Equal(f1 + "," + f2, Scalar("select 内容 from DA_Authority where 角色 = " + role));

            c.Get(page);
            // An empty number column creates a new role from the row.
            c.PostBackFile(page, V("btnSave", "导入"), "fu_Files", "roles.xls", Xls(header, new[] { "", "ar批量角色", "批量描述", "表2.1" }));
            Assert.Contains("数据导入成功", c.Html);
            Assert.Equal(f2, Scalar("select 内容 from DA_Authority where 工作机构 = N'ar批量角色'"));
        }

        [Fact]
        public void RoleXlsWithUnknownFormsEmptyOrRepeatedNamesIsRefused()
        {
            Role("ar已有批量角色");
            var c = Admin();
            c.Get("/teacher/DA_BaseInfoManeger_Role.aspx");
            c.PostBackFile("/teacher/DA_BaseInfoManeger_Role.aspx", V("btnSave", "导入"), "fu_Files", "roles.xls",
                Xls(new[] { "角色编号", "角色名称", "角色职责描述", "编辑权限" }, new[] { "", "ar错表角色", "", "表99" }));
            // A form code that does not exist refuses the row.
            Assert.Contains("第1行表99数据不存在角色基础数据中", c.Html);
            c.PostBackFile("/teacher/DA_BaseInfoManeger_Role.aspx", V("btnSave", "导入"), "fu_Files", "roles.xls",
                Xls(new[] { "角色编号", "角色名称", "角色职责描述", "编辑权限" },
                    new[] { "", "ar好的批量角色", "", "" }, new[] { "", "", "只有描述", "" }, new[] { "", "ar已有批量角色", "", "" }, new[] { "", "ar缺表角色", "", "表11.8.3" }));
            Assert.Contains("第2行角色名称不能为空", c.Html);
            Assert.Contains("第3行角色名称ar已有批量角色重复", c.Html);
            Assert.Contains("第4行编辑权限表11.8.3不存在", c.Html);
            // Any bad row stops the whole import, so the valid row is not inserted either.
            Assert.Equal(0, site.Sql("select * from DA_Authority where 工作机构 in (N'ar错表角色', N'ar好的批量角色', N'ar缺表角色')").Rows.Count);
        }

        [Fact]
        public void ClearingRolesDeletesThemAndTheirMembers()
        {
            string user = User("arclear1", "清空甲", 3);
            site.Sql("insert into DA_RoleConfig (教工编号, 角色) values (" + user + ", " + Role("ar清空角色") + ")");
            var c = Admin();
            c.Get("/teacher/DA_BaseInfoManeger_Role.aspx");
            // btnClearData deletes every role, not only this test's, along with the members'
            // DA_RoleConfig rows.
            c.PostBack("/teacher/DA_BaseInfoManeger_Role.aspx", V("btnClearData", "清空角色"));
            Assert.Contains("操作成功!", c.Html);
            Assert.Equal("0", Scalar("select count(1) from DA_Authority"));
            Assert.Equal("0", Scalar("select count(1) from DA_RoleConfig where 教工编号 = " + user));
        }

        void StaffRow(string no, string name)
        {
            // The staff row is inserted directly with a fixed department, sex and birth date.
            site.Sql("insert into 人员基本情况信息表 (所属系部, 教工号, 姓名, 性别, 出生年月) values (N'ar列表系', '" + no + "', N'" + name + "', N'男', '19800101')");
        }

        [Fact]
        public void StaffRecordsAreListedSearchedDeletedAndDeletedAll()
        {
            StaffRow("AR8001", "ar列表甲");
            StaffRow("AR8002", "ar列表乙");
            var c = Admin();
            Assert.Contains("ar列表甲", c.Get("/teacher/usermanagerinfo.aspx"));
            // Ajax posts the fields and returns the response body. getlist with searchname returns
            // JSON for the matching rows only.
            string json = c.Ajax("/teacher/usermanagerinfo.aspx", V("flag", "getlist", "pageindex", "1", "searchname", "ar列表乙"));
            Assert.Contains("AR8002", json);
            Assert.DoesNotContain("AR8001", json);
            string id = Scalar("select ID from 人员基本情况信息表 where 教工号 = 'AR8001'");
            // delete with foreignid answers "1" and removes that row.
            Assert.Equal("1", c.Ajax("/teacher/usermanagerinfo.aspx", V("flag", "delete", "foreignid", id)));
            Assert.Equal(0, site.Sql("select * from 人员基本情况信息表 where ID = " + id).Rows.Count);
            // deleteall empties the whole table.
            Assert.Equal("1", c.Ajax("/teacher/usermanagerinfo.aspx", V("flag", "deleteall")));
            Assert.Equal("0", Scalar("select count(1) from 人员基本情况信息表"));
        }

        static Dictionary<string, string> StaffForm(string id, string no, string name, string birth)
        {
            // An empty ID means add. "--请选择--" is the unchosen dropdown value, and the degree is
            // stored as "" for it.
            return V("ID", id, "bumen", "ar编辑系", "jiaogonghao", no, "xingming", name, "sex", "女", "chushengnianyue", birth, "minzu", "汉族", "xueli", "本科",
                "xuewei", "--请选择--", "dengji", "中级", "mingcheng", "讲师", "ddldm1", "--请选择--", "ddlmc1", "--请选择--", "ddldm2", "--请选择--", "ddlmc2", "--请选择--",
                "ddldm3", "--请选择--", "ddlmc3", "--请选择--");
        }

        [Fact]
        public void StaffRecordIsAddedAndEdited()
        {
            var c = Admin();
            c.Get("/teacher/usermanagerinfo_edit.aspx");
            // Adding answers "1".
            Assert.Equal("1", c.Ajax("/teacher/usermanagerinfo_edit.aspx", StaffForm("", "AR7001", "ar新教师", "19900301")));
            DataRow r = site.Sql("select * from 人员基本情况信息表 where 教工号 = 'AR7001'").Rows[0];
            Assert.Equal("ar新教师", r["姓名"]);
            Assert.Equal("", r["学位"]);
            // Saving with an existing ID answers "2" and updates that row.
            Assert.Equal("2", c.Ajax("/teacher/usermanagerinfo_edit.aspx", StaffForm(r["ID"].ToString(), "AR7001", "ar改名教师", "19900301")));
            Assert.Equal("ar改名教师", Scalar("select 姓名 from 人员基本情况信息表 where ID = " + r["ID"]));
            // The edit page loads the record by id into its fields.
            Assert.Contains("value=\"ar改名教师\"", c.Get("/teacher/usermanagerinfo_edit.aspx?id=" + r["ID"]));
        }

        [Fact]
        public void StaffRecordRefusesATakenNumberAndAWrongBirthDate()
        {
            StaffRow("AR7101", "ar已有教师");
            var c = Admin();
            // A taken staff number is refused, and the message is the whole response body.
            Assert.Equal("教工号已经存在", c.Ajax("/teacher/usermanagerinfo_edit.aspx", StaffForm("", "AR7101", "ar重号教师", "19900301")));
            // Month 13 and day 32 make the birth date invalid.
            Assert.Equal("出生年月日不符合规定", c.Ajax("/teacher/usermanagerinfo_edit.aspx", StaffForm("", "AR7102", "ar错日教师", "19901332")));
            Assert.Equal(0, site.Sql("select * from 人员基本情况信息表 where 姓名 in (N'ar重号教师', N'ar错日教师')").Rows.Count);
        }

        [Fact]
        public void AddTeamAddsAClass()
        {
            var c = Admin();
            c.Get("/aspx/admin/AddTeam.aspx");
            c.PostBack("/aspx/admin/AddTeam.aspx", V("txtTeamName", "ar新班", "btnSave", "保存"));
            Assert.Contains("班级添加成功", c.Html);
            // After saving, a script sends the browser to ManageForTeam.aspx.
            Assert.Contains("window.location='../teacher/ManageForTeam.aspx';", c.Html);
            Assert.Equal("1", Scalar("select count(1) from Team where TeamName = N'ar新班'"));
        }

        [Fact]
        public void AddTeamRefusesAnEmptyOrTakenName()
        {
            Team("ar已有班");
            var c = Admin();
            c.Get("/aspx/admin/AddTeam.aspx");
            // A name made only of a space counts as empty.
            c.PostBack("/aspx/admin/AddTeam.aspx", V("txtTeamName", " ", "btnSave", "保存"));
            Assert.Contains("班级名称不能为空!", c.Html);
            c.PostBack("/aspx/admin/AddTeam.aspx", V("txtTeamName", "ar已有班", "btnSave", "保存"));
            // A taken class name is refused, and the class is still there only once.
            Assert.Contains("班级'ar已有班'已经存在", c.Html);
            Assert.Equal("1", Scalar("select count(1) from Team where TeamName = N'ar已有班'"));
        }

        [Fact]
        public void TeacherTeamsGivesATeacherClasses()
        {
            string teacher = User("arteacher1", "班主任甲", 4);
            string a = Team("ar指定甲班"), b = Team("ar指定乙班");
            var c = Admin();
            string page = "/TeacherTeams.aspx?login=" + teacher;
            c.Get(page);
            // Finds each class's checkbox name (ckbTeamList$ followed by an index) by its value,
            // which is the TeamID.
            string boxA = Regex.Match(c.Html, "name=\"(ckbTeamList\\$\\d+)\" value=\"" + a + "\"").Groups[1].Value;
            string boxB = Regex.Match(c.Html, "name=\"(ckbTeamList\\$\\d+)\" value=\"" + b + "\"").Groups[1].Value;
            // Posting both box names ticks both, and btnBindTeam saves two TeamTeacher rows.
            c.PostBack(page, V(boxA, a, boxB, b, "btnBindTeam", "保存"));
            Assert.Contains("班级指定成功", c.Html);
            Assert.Equal("2", Scalar("select count(1) from TeamTeacher where TeacherID = " + teacher));
            c.Get(page);
            // After reloading, 乙班's checkbox is checked.
            Assert.Matches("checked=\"checked\"[^>]*>\\s*<label[^>]*>ar指定乙班<", c.Html);
            // Posting only box A unticks B, leaving A as the teacher's single class.
            c.PostBack(page, V(boxA, a, "btnBindTeam", "保存"));
            Assert.Equal(a, Scalar("select TeamID from TeamTeacher where TeacherID = " + teacher));
        }

        [Fact]
        public void ManageForTeamListsTheTeachersClassesAndRenamesOne()
        {
            string teacher = User("arteacher2", "班主任乙", 4);
            string mine = Team("ar我的班"), other = Team("ar别人的班");
            site.Sql("insert into TeamTeacher (TeacherID, TeamID) values (" + teacher + ", " + mine + ")");
            // The teacher signs in with 123456, which Pw123456 from User() accepts.
            var t = site.Client().SignIn("arteacher2", "123456");
            string page = "/aspx/teacher/ManageForTeam.aspx";
            Assert.Contains("href=\"" + page + "\"", t.Get("/teacher/left.aspx"));
            t.Get(page);
            // The teacher sees only their own class, in an editable box, and has no add-class
            // link.
            Assert.Contains("value=\"ar我的班\"", t.Html);
            Assert.DoesNotContain("ar别人的班", t.Html);
            Assert.DoesNotContain("添加班级", t.Html);
            Assert.Contains("stulist.aspx?teamId=" + mine, t.Html);
            // The first txtTeamName box belongs to this teacher's only class.
            string box = Regex.Match(t.Html, "name=\"([^\"]*txtTeamName)\"").Groups[1].Value;
            // The row's btnEdit postback saves the box's new name.
            t.PostBack(page, V(box, "ar改名的班", "__EVENTTARGET", Target(t.Html, "ar我的班", "btnEdit"), "__EVENTARGUMENT", ""));
            Assert.Equal("ar改名的班", Scalar("select TeamName from Team where TeamID = " + mine));

            var c = Admin();
            c.Get(page);
            Assert.Contains("添加班级", c.Html);
            // The admin's "link" postback redirects to AddTeam.aspx.
            c.PostBack(page, V("__EVENTTARGET", "link", "__EVENTARGUMENT", ""));
            Assert.EndsWith("/aspx/admin/AddTeam.aspx", c.Last.Headers.Location.ToString());
        }

        [Fact]
        public void ManageForTeamRefusesAnEmptyOrTakenName()
        {
            string teacher = User("arteacher3", "班主任丙", 4);
            string mine = Team("ar丙的班");
            Team("ar丁的班");
            site.Sql("insert into TeamTeacher (TeacherID, TeamID) values (" + teacher + ", " + mine + ")");
            var t = site.Client().SignIn("arteacher3", "123456");
            string page = "/aspx/teacher/ManageForTeam.aspx";
            t.Get(page);
            string box = Regex.Match(t.Html, "name=\"([^\"]*txtTeamName)\"").Groups[1].Value;
            string edit = Target(t.Html, "ar丙的班", "btnEdit");
            // The empty name is posted first; the test then goes straight on to a taken name.
            t.PostBack(page, V(box, "", "__EVENTTARGET", edit, "__EVENTARGUMENT", ""));
            t.PostBack(page, V(box, "ar丁的班", "__EVENTTARGET", edit, "__EVENTARGUMENT", ""));
            // Renaming to another class's name is refused, and the name stays as it was.
            Assert.Contains("班级'ar丁的班'已经存在", t.Html);
            Assert.Equal("ar丙的班", Scalar("select TeamName from Team where TeamID = " + mine));
        }

        [Fact]
        public void CreateMoreStuCreatesStudentAccountsForATeam()
        {
            string team = Team("ar生成班");
            var c = Admin();
            string page = "/aspx/teacher/CreateMoreStu.aspx?tid=" + team;
            Assert.Contains("ar生成班", c.Get(page));
            // sumCont is the last number, not a count: 9001 to 9003 creates stu9001, stu9002 and
            // stu9003, which is 3 students.
            c.PostBack(page, V("beginCont", "9001", "sumCont", "9003", "btnCreate", "生成"));
            Assert.Contains("成功生成3个学生，有0个登录号已经存在", c.Html);
            Assert.Contains("stu9003", c.Html);
            // Generated students sign in with 123456.
            Assert.Equal("/student/index.aspx", site.Client().SignIn("stu9001", "123456").Last.Headers.Location.ToString());
            DataTable t = site.Sql("select * from [User] where TeamID = " + team);
            Assert.Equal(3, t.Rows.Count);
            Assert.Equal("3", t.Rows[0]["UserType"].ToString());
            // btnBack redirects to the class's student list.
            c.PostBack(page, V("btnBack", "返回"));
            Assert.EndsWith("/aspx/teacher/stulist.aspx?teamId=" + team, c.Last.Headers.Location.ToString());
        }

        [Fact]
        public void CreateMoreStuSkipsLoginNamesThatExist()
        {
            string team = Team("ar重复生成班");
            // stu9101 already exists, with TeamID 0.
            User("stu9101", "已有学生", 3);
            var c = Admin();
            string page = "/aspx/teacher/CreateMoreStu.aspx?tid=" + team;
            c.Get(page);
            c.PostBack(page, V("beginCont", "9101", "sumCont", "9102", "btnCreate", "生成"));
            // The existing login is skipped and counted, and only stu9102 is created for the
            // class.
            Assert.Contains("成功生成1个学生，有1个登录号已经存在", c.Html);
            Assert.Equal("stu9102", Scalar("select LoginName from [User] where TeamID = " + team));
        }

        [Fact]
        public void TeamStudentsAreListedPagedFrozenAndDeleted()
        {
            string team = Team("ar列表班");
            // Seventeen students belong to the class.
            for (int i = 1; i <= 17; i++)
                site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, TeamID) values ('arstu" + i.ToString("00") + "', 'x', N'列表学生" + i + "', 3, 2, " + team + ")");
            var c = Admin();
            string page = "/aspx/teacher/stulist.aspx?teamId=" + team;
            c.Get(page);
            Assert.Contains("ar列表班", c.Html);
            // The page shows the total of 17, while arstu16 is only on a later page.
            Assert.Contains(">17<", c.Html);
            Assert.DoesNotContain(">arstu16<", c.Html);
            // btnNextPage moves to the page with arstu16 and its StudentInfo link.
            c.PostBack(page, V("__EVENTTARGET", "btnNextPage", "__EVENTARGUMENT", ""));
            Assert.Contains(">arstu16<", c.Html);
            Assert.Contains("StudentInfo.aspx?login=arstu16", c.Html);

            // lblEditStata in arstu16's row switches its state from 2 to 3.
            c.PostBack(page, V("__EVENTTARGET", Target(c.Html, ">arstu16<", "lblEditStata"), "__EVENTARGUMENT", ""));
            Assert.Contains("修改成功", c.Html);
            Assert.Equal("3", Scalar("select UserSate from [User] where LoginName = 'arstu16'"));
            // btnDel removes arstu17.
            c.PostBack(page, V("__EVENTTARGET", Target(c.Html, ">arstu17<", "btnDel"), "__EVENTARGUMENT", ""));
            Assert.Contains("删除成功", c.Html);
            Assert.Equal(0, site.Sql("select * from [User] where LoginName = 'arstu17'").Rows.Count);

            string ids = Scalar("select UserID from [User] where LoginName = 'arstu01'") + "," + Scalar("select UserID from [User] where LoginName = 'arstu02'");
            // txtDel carries comma-joined UserIDs, and btnDels deletes them: 17 − 1 − 2 leaves 14.
            c.PostBack(page, V("txtDel", ids, "btnDels", "删除所选"));
            Assert.Equal("14", Scalar("select count(1) from [User] where TeamID = " + team));
            // Button1 redirects to CreateMoreStu.aspx for this class.
            c.PostBack(page, V("Button1", "批量生成学生"));
            Assert.EndsWith("/aspx/teacher/CreateMoreStu.aspx?tid=" + team, c.Last.Headers.Location.ToString());
        }

        [Fact]
        public void StudentInfoEditsAStudentAndResetsItsPassword()
        {
            string team = Team("ar信息班"), other = Team("ar信息新班");
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserNo, UserType, UserSate, TeamID) values ('arinfo1', 'x', N'信息学生', 'N1', 3, 2, " + team + ")");
            var c = Admin();
            string page = "/aspx/teacher/StudentInfo.aspx?login=arinfo1";
            c.Get(page);
            Assert.Contains("value=\"信息学生\"", c.Html);
            // The class dropdown preselects the student's current TeamID.
            Assert.Matches("selected=\"selected\" value=\"" + team + "\"", c.Html);
            // ddlUserType 1 is posted, and the stored UserType is 3.
            c.PostBack(page, V("txtRealname", "改名学生", "txtSchoolNo", "N2", "ddlUserType", "1", "ddlUserState", "3", "ddlAllTeam", other, "btnSave", "保存"));
            Assert.Contains("学生信息修改成功", c.Html);
            DataRow u = site.Sql("select * from [User] where LoginName = 'arinfo1'").Rows[0];
            Assert.Equal("改名学生", u["UserName"]);
            Assert.Equal("N2", u["UserNo"]);
            Assert.Equal("3", u["UserType"].ToString());
            Assert.Equal("3", u["UserSate"].ToString());
            Assert.Equal(other, u["TeamID"].ToString());
            c.PostBack(page, V("btnReset", "重置密码"));
            Assert.Contains("密码重置成功，新密码为：123456", c.Html);
            // The reset stores Pw123456, the same value that seeded accounts use.
            Assert.Equal(Pw123456, Scalar("select LoginPassWord from [User] where LoginName = 'arinfo1'"));
        }
    }
}
