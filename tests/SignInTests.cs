/*
 * Sign-in tests drive /login.aspx through a fresh SiteClient from the shared fixture, checking the
 * redirect, status or page text, with some tests first inserting rows by SQL.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace DORTELOR.Tests
{
    [Collection("site")]
    public class SignInTests
    {
        readonly SiteFixture site;
        public SignInTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void LoginSendsEachUserTypeToItsFrames()
        {
            var c = site.Client().SignIn("admin", "123456");
            // Redirects are not followed by the client, so Last is the 302 itself and its Location
            // header names the frames page.
            Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
            Assert.Equal("/teacher/index.aspx", c.Last.Headers.Location.ToString());
            // Adds a user with UserType 3, whose sign-in is expected to land in the student
            // frames.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate) values ('collector1', '14e1b600b1fd579f47433b88e8d85291', N'采集员', 3, 2)");
            c = site.Client().SignIn("collector1", "123456");
            Assert.Equal("/student/index.aspx", c.Last.Headers.Location.ToString());
        }

        [Fact]
        public void LoginRefusesAWrongPassword()
        {
            var c = site.Client().SignIn("admin", "654321");
            // A refused login answers 200 with the error text instead of redirecting.
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
            Assert.Contains("账号/密码有误", c.Html);
        }

        [Fact]
        public void LoginPageListsTheLatestNoticesAndTheVersions()
        {
            site.Sql("insert into Bulletin (title, Bulletin, AddDate) values (N'登录页公告', N'内容', getdate())");
            var html = site.Client().Get("/login.aspx");
            Assert.Contains("登录页公告", html);
            Assert.Contains("数据库版本：2.19", html);
        }
    }
}
