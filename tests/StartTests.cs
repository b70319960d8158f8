/*
 * Smoke tests against the shared site: the pre-sign-in pages (loginpre.aspx and Failure.aspx)
 * answer 200 OK, and Default.aspx answers 302 with a Location ending in /login.aspx. Each test
 * makes its own client from the fixture.
 */
using System.Net;
using Xunit;

namespace DORTELOR.Tests
{
    [Collection("site")]
    public class StartTests
    {
        readonly SiteFixture site;
        public StartTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void PagesBeforeSignInAreServed()
        {
            var c = site.Client();
            Assert.Contains("重新登录", c.Get("/loginpre.aspx"));
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
            c.Get("/Failure.aspx");
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
        }

        [Fact]
        public void DefaultRedirectsToLogin()
        {
            var c = site.Client();
            c.Get("/Default.aspx");
            Assert.Equal(HttpStatusCode.Found, c.Last.StatusCode);
            Assert.EndsWith("/login.aspx", c.Last.Headers.Location.ToString());
        }
    }
}
