/*
 * Checks the forgotten-password page. A user is inserted with the answer 蓝色 and the placeholder
 * hash 'x'. The right answer makes the page show a new numeric password and store its double-MD5
 * hash; a wrong answer shows an error and leaves 'x' in place.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace DORTELOR.Tests
{
    [Collection("site")]
    public class AccountTests
    {
        readonly SiteFixture site;
        public AccountTests(SiteFixture site) { this.site = site; }


        [Fact]
        public void GetPassWordResetsThePasswordOnTheRightAnswer()
        {
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, Answer) values (N'reset1', 'x', N'重置', 4, 2, N'蓝色')");
            var c = site.Client();
            c.Get("/GetPassWord.aspx");
            c.PostBack("/GetPassWord.aspx", new Dictionary<string, string> { { "txtloginname", "reset1" }, { "txtAnswer", "蓝色" }, { "btnConfirm", "确定" } });
            // The new password is read from the page text; Groups[1] is "" if the text is absent,
            // and int.Parse would then throw.
            string pw = Regex.Match(c.Html, "你的新密码是：(\\d+)").Groups[1].Value;
            // The number must be at least 100000.
            Assert.True(int.Parse(pw) >= 100000);
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5(pw)), site.Sql("select LoginPassWord from [User] where LoginName = 'reset1'").Rows[0][0]);
        }

        [Fact]
        public void GetPassWordRefusesAWrongAnswer()
        {
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, Answer) values (N'reset2', 'x', N'重置', 4, 2, N'蓝色')");
            var c = site.Client();
            c.Get("/GetPassWord.aspx");
            c.PostBack("/GetPassWord.aspx", new Dictionary<string, string> { { "txtloginname", "reset2" }, { "txtAnswer", "红色" }, { "btnConfirm", "确定" } });
            Assert.Contains("你的问题答案错误!", c.Html);
            // 'x' is unchanged, so the refused answer wrote nothing.
            Assert.Equal("x", site.Sql("select LoginPassWord from [User] where LoginName = 'reset2'").Rows[0][0]);
        }
    }
}
