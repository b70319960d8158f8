/*
 * Signs users in and checks the HTML of the frame pages, left menus, notice pages and sign-out
 * against rows it seeds with raw SQL first. Every test goes through the shared site fixture:
 * Client() gives an HTTP client and Sql() runs statements on the site's database. Tests in the
 * "site" collection share that fixture and xUnit runs them one after another, so rows inserted
 * here stay in the database for later tests.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>The frames and menus that users reach after signing in, and the notices.</summary>
    [Collection("site")]
    public class FramesTests
    {
        /// <summary>
        /// The fixture shared by the whole "site" collection, injected by xUnit through the
        /// constructor.
        /// </summary>
        readonly SiteFixture site;
        public FramesTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void StaffFramesShowTheMenuPanelOfTheSignedInUser()
        {
            // The administrator's frameset loads NesList.aspx in its content frame, and its left
            // menu holds 系统管理 but not 常用功能.
            var c = site.Client().SignIn("admin", "123456");
            Assert.Contains("src=\"NesList.aspx\"", c.Get("/teacher/index.aspx"));
            Assert.Contains("欢迎您:管理员", c.Get("/aspx/teacher/top.aspx"));
            string left = c.Get("/teacher/left.aspx");
            Assert.Contains("系统管理", left);
            Assert.DoesNotContain("常用功能", left);
            // A second user of type 4 and state 2 is added so that the same left.aspx, fetched by
            // that user, can be shown to swap the menus: 常用功能 appears and 系统管理 goes.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate) values ('staff1', '14e1b600b1fd579f47433b88e8d85291', N'职员', 4, 2)");
            left = site.Client().SignIn("staff1", "123456").Get("/teacher/left.aspx");
            Assert.Contains("常用功能", left);
            Assert.DoesNotContain("系统管理", left);
        }

        [Fact]
        public void CollectorFramesListTheFormsOfTheUsersRoles()
        {
            // The inserts chain the new collector to a form: DA_Authority grants a 采集 role at 教务处
            // whose 内容 holds the form's ID between commas (",5," for ID 5), DA_RoleConfig gives
            // the user max(角色) from DA_Authority, and FromTree places the form under node 'A'.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate) values ('collector2', '14e1b600b1fd579f47433b88e8d85291', N'采集员二', 3, 2);"
                + "insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, orderno) values (N'菜单表单', 'A1', N'菜单表单显示名', 1);"
                + "insert into DA_Authority (职务, 工作机构, 内容) select N'采集', N'教务处', ',' + convert(varchar(50), ID) + ',' from DA_FormInfo where 表单名称 = N'菜单表单';"
                + "insert into DA_RoleConfig (教工编号, 角色) select (select UserID from [User] where LoginName = 'collector2'), max(角色) from DA_Authority;"
                + "insert into FromTree (IDS, BH, FTabelName) select convert(varchar(50), ID), 'A', N'基本信息' from DA_FormInfo where 表单名称 = N'菜单表单'");
            var c = site.Client().SignIn("collector2", "123456");
            Assert.Contains("/student/Left.aspx", c.Get("/student/index.aspx"));
            string left = c.Get("/student/Left.aspx");
            Assert.Contains("教务处", left);
            // The menu entry opens datalist.aspx with the form's 表单名称 as the table parameter, not
            // its 软件显示表单名称.
            Assert.Contains("url:'datalist.aspx?year=2024&table=菜单表单'", left);
            Assert.Contains("欢迎您，采集员二", c.Get("/aspx/student/top.aspx"));
        }

        [Fact]
        public void NoticesAreAddedEditedListedPagedAndDeleted()
        {
            var c = site.Client().SignIn("admin", "123456");
            // The page is fetched before each PostBack to it, and the postback is made from that
            // page.
            c.Get("/aspx/teacher/middle.aspx");
            c.PostBack("/aspx/teacher/middle.aspx", new Dictionary<string, string> { { "tbTitle", "新的公告" }, { "content2", "公告内容" }, { "SaveBtn", "保存" } });
            Assert.Contains("新增公告成功", c.Html);
            // The new notice's ID is read back from Bulletin and passed as ?ID=, and the same save
            // button then updates that notice instead of adding one.
            string id = site.Sql("select ID from Bulletin where title = N'新的公告'").Rows[0][0].ToString();
            c.Get("/aspx/teacher/middle.aspx?ID=" + id);
            c.PostBack("/aspx/teacher/middle.aspx?ID=" + id, new Dictionary<string, string> { { "tbTitle", "改过的公告" }, { "content2", "新内容" }, { "SaveBtn", "保存" } });
            // The body is stored in the Bulletin column; Content.aspx with the ID then shows the
            // new title to a client that has not signed in.
            Assert.Equal("新内容", site.Sql("select Bulletin from Bulletin where ID = " + id).Rows[0][0]);
            Assert.Contains("改过的公告", site.Client().Get("/Content.aspx?ID=" + id));

            string list = c.Get("/teacher/NesList.aspx");
            Assert.Contains("改过的公告", list);
            // The delete link's postback target is cut out of the list: the first pattern matches
            // quotes written as &#39;, the second plain quotes, and the second runs only when the
            // first finds nothing. Posting that name as __EVENTTARGET fires the row's delete.
            string target = Regex.Match(list, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)[^>]*>删除</a>").Groups[1].Value;
            if (target == "") target = Regex.Match(list, "__doPostBack\\('([^']*)',''\\)[^>]*>删除</a>").Groups[1].Value;
            c.PostBack("/teacher/NesList.aspx", new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", "" } });
            Assert.Equal(0, site.Sql("select * from Bulletin where ID = " + id).Rows.Count);
        }

        [Fact]
        public void NoticeListsArePaged()
        {
            // Eleven notices 分页公告0 to 分页公告10 are added; the "<" after the title in the asserts
            // keeps 分页公告0 from matching inside 分页公告10. The first one is off page 1 of Content.aspx
            // and shows after AspNetPager1 is posted with argument 2.
            for (int i = 0; i < 11; i++) site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'分页公告" + i + "', N'内容', getdate())");
            var c = site.Client();
            Assert.DoesNotContain("分页公告0<", c.Get("/Content.aspx"));
            c.PostBack("/Content.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "AspNetPager1" }, { "__EVENTARGUMENT", "2" } });
            Assert.Contains("分页公告0<", c.Html);
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate) values ('collector3', '14e1b600b1fd579f47433b88e8d85291', N'采集员三', 3, 2)");
            var s = site.Client().SignIn("collector3", "123456");
            // The collector's notice frame pages too: 分页公告5 is off its first page and appears
            // after the btnNextPage postback.
            Assert.DoesNotContain("分页公告5<", s.Get("/aspx/student/middle.aspx"));
            s.PostBack("/aspx/student/middle.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "btnNextPage" }, { "__EVENTARGUMENT", "" } });
            Assert.Contains("分页公告5<", s.Html);
        }

        [Fact]
        public void VersionHistoryIsListed()
        {
            // The version page answers a client that has not signed in.
            Assert.Contains("状态数据采集系统", site.Client().Get("/banben.aspx"));
        }

        [Fact]
        public void SignOutEndsTheSession()
        {
            var c = site.Client().SignIn("admin", "123456");
            // LoginOut sends the top frame to login.aspx; a protected page fetched with the same
            // client afterwards points to loginpre.aspx, so the session no longer counts as signed
            // in.
            Assert.Contains("top.location.href='/login.aspx'", c.Get("/LoginOut.aspx"));
            Assert.Contains("/loginpre.aspx", c.Get("/teacher/NesList.aspx"));
        }
    }
}
