using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace DORTELOR.Tests
{
    /// <summary>
    /// A browser session: keeps cookies, GETs pages and posts them back with their hidden fields.
    /// </summary>
    public class SiteClient
    {
        readonly SiteFixture site;
        readonly HttpClient http;
        public HttpResponseMessage Last;
        public string Html;

        public SiteClient(SiteFixture site)
        {
            this.site = site;
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
        }

        public string Get(string path)
        {
            Last = http.GetAsync(site.Url(path)).Result;
            return Html = Last.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts the values to path as an AJAX request (X-Requested-With: XMLHttpRequest) and returns the reply.</summary>
        public string Ajax(string path, Dictionary<string, string> values)
        {
            var req = new HttpRequestMessage(HttpMethod.Post, site.Url(path)) { Content = new FormUrlEncodedContent(values) };
            req.Headers.Add("X-Requested-With", "XMLHttpRequest");
            Last = http.SendAsync(req).Result;
            return Html = Last.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Signs in at /login.aspx as a user would.</summary>
        public SiteClient SignIn(string loginName, string password)
        {
            Get("/login.aspx");
            PostBack("/login.aspx", new Dictionary<string, string> { { "txtUsername", loginName }, { "txtPassword", password }, { "imgbtnLogin.x", "1" }, { "imgbtnLogin.y", "1" } });
            return this;
        }

        /// <summary>Posts the last page back to path with its hidden fields and the given control values.</summary>
        public string PostBack(string path, Dictionary<string, string> values)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>"))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
                var value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                if (name.Success) form[name.Groups[1].Value] = HttpUtility.HtmlDecode(value.Groups[1].Value);
            }
            foreach (var kv in values) form[kv.Key] = kv.Value;
            // FormUrlEncodedContent refuses a value longer than 65519 characters (a long __VIEWSTATE), so the body is encoded here
            var body = new StringBuilder();
            foreach (var kv in form) body.Append((body.Length > 0 ? "&" : "") + HttpUtility.UrlEncode(kv.Key) + "=" + HttpUtility.UrlEncode(kv.Value));
            Last = http.PostAsync(site.Url(path), new StringContent(body.ToString(), Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
            return Html = Last.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts the last page back to path as multipart/form-data, with its hidden fields, the given control values and one file.</summary>
        public string PostBackFile(string path, Dictionary<string, string> values, string fileField, string fileName, byte[] content)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>"))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"");
                var value = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                if (name.Success) form[name.Groups[1].Value] = HttpUtility.HtmlDecode(value.Groups[1].Value);
            }
            foreach (var kv in values) form[kv.Key] = kv.Value;
            var body = new MultipartFormDataContent();
            foreach (var kv in form) body.Add(new StringContent(kv.Value), "\"" + kv.Key + "\"");
            var file = new ByteArrayContent(content);
            file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + fileField + "\"", FileName = "\"" + fileName + "\"" };
            file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            body.Add(file);
            Last = http.PostAsync(site.Url(path), body).Result;
            return Html = Last.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Calls an ASP.NET AJAX page method of the page at path with JSON arguments and returns the JSON answer ({"d":...}).</summary>
        public string PageMethod(string path, string method, string json)
        {
            Last = http.PostAsync(site.Url(path + "/" + method), new StringContent(json, Encoding.UTF8, "application/json")).Result;
            return Html = Last.Content.ReadAsStringAsync().Result;
        }
    }
}
