/*
 * Drives the site's account, shared-file and resource pages through a signed-in HTTP client
 * against the database behind the site. Each test seeds rows with site.Sql, fetches a page, posts
 * form fields back to it, and then checks both the returned HTML and what was left in the database
 * or on disk. It covers password and security-question changes for staff accounts (type 4) and
 * collector accounts (type 3), the upload, download and delete of a shared file, resource add,
 * edit, view and delete, and a few download pages. Each test uses its own login names and titles,
 * so lookups by those names find only the rows that test made.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>
    /// xUnit gives every class in the "site" collection the same SiteFixture instance and runs them
    /// one after another rather than in parallel.
    /// </summary>
    [Collection("site")]
    public class AccountPagesTests
    {
        /// <summary>
        /// The fixture is injected by xUnit through the constructor. The tests use its Sql for
        /// direct database access, its Client for an HTTP client, and its WebDir to reach the
        /// site's folder on disk.
        /// </summary>
        readonly SiteFixture site;
        public AccountPagesTests(SiteFixture site) { this.site = site; }


        /// <summary>Adds an active user with password 123456 and the question 颜色/蓝色.</summary>
        void AddUser(string loginName, int userType)
        {
            // Only the login name, the password hash and the type are passed as parameters; the
            // question and answer are literal N'' strings. The password is stored as MD5 applied
            // twice to 123456, the same form the tests compare against after a change.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate, Question, Answer) values (@n, @p, N'测试', @t, 2, N'颜色', N'蓝色')",
                new SqlParameter("@n", loginName), new SqlParameter("@p", SiteFixture.Md5(SiteFixture.Md5("123456"))), new SqlParameter("@t", userType));
        }

        /// <summary>
        /// Reads the stored hash for a login. If no such login exists, Rows[0] throws, and the test
        /// fails with an exception rather than a false assertion.
        /// </summary>
        string PassWord(string loginName)
        {
            return (string)site.Sql("select LoginPassWord from [User] where LoginName = '" + loginName + "'").Rows[0][0];
        }

        /// <summary>The bytes of the last response.</summary>
        static byte[] Body(SiteClient c)
        {
            // Blocks on the asynchronous read with .Result and returns the raw bytes, so a
            // download can be compared byte for byte with the file it came from.
            return c.Last.Content.ReadAsByteArrayAsync().Result;
        }

        /// <summary>The postback target of the link button named id in the row of the list that holds text.</summary>
        static string RowTarget(string html, string text, string id)
        {
            // With Singleline the lazy .*? can cross lines, so the match finds the text and then
            // the first __doPostBack after it whose first argument ends in id. The quote may be a
            // literal ' or the encoded &#39;, and the capture stops before the next ' or &. For
            // example, "…学期安排…__doPostBack(&#39;GridView1$ctl02$LinkButton1&#39;" gives
            // GridView1$ctl02$LinkButton1. A failed match gives "".
            return Regex.Match(html, Regex.Escape(text) + ".*?__doPostBack\\((?:'|&#39;)([^'&]*" + id + ")", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void ModifyinformationChangesAStaffUsersPasswordAndQuestion()
        {
            AddUser("pwstaff1", 4);
            var c = site.Client().SignIn("pwstaff1", "123456");
            c.Get("/aspx/teacher/Modifyinformation.aspx");
            // The page pre-fills the question box with the stored question 颜色.
            Assert.Contains("value=\"颜色\"", c.Html);
            // suerpwd carries the confirmation. The subpwd entry is the submit button, and its
            // caption is what makes the page treat the post as that button's click.
            c.PostBack("/aspx/teacher/Modifyinformation.aspx", new Dictionary<string, string> {
                { "oldpwd", "123456" }, { "newpwd", "abc789" }, { "suerpwd", "abc789" }, { "txtQuestion", "城市" }, { "txtAnswer", "北京" }, { "subpwd", "修改" } });
            Assert.Contains("恭喜！您的密码修改成功，请牢记！", c.Html);
            // The new password is stored in the same double-MD5 form that AddUser used.
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5("abc789")), PassWord("pwstaff1"));
            var row = site.Sql("select Question, Answer from [User] where LoginName = 'pwstaff1'").Rows[0];
            Assert.Equal("城市", row[0]);
            Assert.Equal("北京", row[1]);
        }

        [Fact]
        public void ModifyinformationRefusesAWrongOldPasswordAndMismatchedNewOnes()
        {
            AddUser("pwstaff2", 4);
            var c = site.Client().SignIn("pwstaff2", "123456");
            c.Get("/aspx/teacher/Modifyinformation.aspx");
            // This post sends a wrong old password with a matching new pair, so only the
            // old-password check can refuse it.
            c.PostBack("/aspx/teacher/Modifyinformation.aspx", new Dictionary<string, string> {
                { "oldpwd", "654321" }, { "newpwd", "abc789" }, { "suerpwd", "abc789" }, { "subpwd", "修改" } });
            Assert.Contains("您输入的原始密码不正确，请重新输入！", c.Html);
            // The second post goes to the page returned by the first, without a fresh Get. This
            // time the old password is right and the confirmation differs by one character.
            c.PostBack("/aspx/teacher/Modifyinformation.aspx", new Dictionary<string, string> {
                { "oldpwd", "123456" }, { "newpwd", "abc789" }, { "suerpwd", "abc780" }, { "subpwd", "修改" } });
            Assert.Contains("您两次输入的密码不匹配，请重新输入！", c.Html);
            // The hash is still that of 123456, which shows that neither refused post wrote
            // anything.
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5("123456")), PassWord("pwstaff2"));
        }

        [Fact]
        public void ManagePersonChangesACollectorsPasswordAndQuestion()
        {
            AddUser("pwcollector1", 3);
            var c = site.Client().SignIn("pwcollector1", "123456");
            c.Get("/aspx/student/ManagePerson.aspx");
            // Unlike Modifyinformation, this page pre-fills the answer (蓝色) rather than the
            // question.
            Assert.Contains("value=\"蓝色\"", c.Html);
            c.PostBack("/aspx/student/ManagePerson.aspx", new Dictionary<string, string> {
                { "txtOldPwd", "123456" }, { "txtNewPwd", "abc789" }, { "txtConfirmPwd", "abc789" }, { "txtQuestion", "城市" }, { "txtAnswer", "北京" }, { "btnSubmit", "修改" } });
            Assert.Contains("密码修改成功，请牢记", c.Html);
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5("abc789")), PassWord("pwcollector1"));
            // Only the answer is read back. The new password has already been checked through its
            // hash.
            Assert.Equal("北京", site.Sql("select Answer from [User] where LoginName = 'pwcollector1'").Rows[0][0]);
        }

        [Fact]
        public void ManagePersonRefusesAWrongOldPasswordAndMismatchedNewOnes()
        {
            AddUser("pwcollector2", 3);
            var c = site.Client().SignIn("pwcollector2", "123456");
            c.Get("/aspx/student/ManagePerson.aspx");
            c.PostBack("/aspx/student/ManagePerson.aspx", new Dictionary<string, string> {
                { "txtOldPwd", "654321" }, { "txtNewPwd", "abc789" }, { "txtConfirmPwd", "abc789" }, { "btnSubmit", "修改" } });
            Assert.Contains("您输入的原始密码不正确，请重新输入", c.Html);
            c.PostBack("/aspx/student/ManagePerson.aspx", new Dictionary<string, string> {
                { "txtOldPwd", "123456" }, { "txtNewPwd", "abc789" }, { "txtConfirmPwd", "abc780" }, { "btnSubmit", "修改" } });
            Assert.Contains("两次输入的密码不一致", c.Html);
            Assert.Equal(SiteFixture.Md5(SiteFixture.Md5("123456")), PassWord("pwcollector2"));
        }

        [Fact]
        public void ShareFileIsUploadedListedDownloadedAndDeleted()
        {
            var c = site.Client().SignIn("admin", "123456");
            // The content begins like a PDF header but is just UTF-8 text. It is 9 ASCII bytes
            // plus 4 CJK characters at 3 bytes each, which makes 21 bytes.
            byte[] content = Encoding.UTF8.GetBytes("%PDF-1.4 共享文件");
            c.Get("/admin/AddShareFile.aspx");
            // Sends the form fields together with a file part named FileUpload1 that carries the
            // name plan.pdf and the bytes above.
            c.PostBackFile("/admin/AddShareFile.aspx", new Dictionary<string, string> { { "txtTitle", "学期安排" }, { "btnSave", "上传" } }, "FileUpload1", "plan.pdf", content);
            Assert.Contains("文件上传成功!", c.Html);
            var row = site.Sql("select ID, AttachName, AttachType, AttachPath, FileSize from ShareFiles where Title = N'学期安排'").Rows[0];
            Assert.Equal("plan.pdf", row["AttachName"]);
            Assert.Equal(".pdf", row["AttachType"]);
            // FileSize holds the byte count followed by " B", which is "21 B" for this content.
            Assert.Equal(content.Length + " B", row["FileSize"]);
            // AttachPath is stored relative to the site folder. The saved file must equal the
            // uploaded bytes.
            string file = Path.Combine(site.WebDir, (string)row["AttachPath"]);
            Assert.Equal(content, File.ReadAllBytes(file));

            // The list is on AddShareFiles.aspx (plural), which is a different page from the
            // upload form.
            c.Get("/admin/AddShareFiles.aspx");
            Assert.Contains("学期安排", c.Html);
            // Posting only __EVENTTARGET with the row's LinkButton1 name fires that link's
            // postback, which here downloads the file.
            c.PostBack("/admin/AddShareFiles.aspx", new Dictionary<string, string> { { "__EVENTTARGET", RowTarget(c.Html, "学期安排", "LinkButton1") } });
            Assert.Equal("plan.pdf", c.Last.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(content, Body(c));

            c.Get("/admin/AddShareFiles.aspx");
            // The list is fetched again so the target comes from fresh HTML; LinkButton2 in the
            // same row deletes the entry.
            c.PostBack("/admin/AddShareFiles.aspx", new Dictionary<string, string> { { "__EVENTTARGET", RowTarget(c.Html, "学期安排", "LinkButton2") } });
            Assert.DoesNotContain("学期安排", c.Html);
            Assert.Equal(0, site.Sql("select ID from ShareFiles where Title = N'学期安排'").Rows.Count);
            // Deleting removes the file from disk as well as the row.
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ShareFilesRefuseAMissingTitleAWrongTypeAndAMissingFile()
        {
            var c = site.Client().SignIn("admin", "123456");
            c.Get("/admin/AddShareFile.aspx");
            // An empty title is refused even though the file's extension is allowed.
            c.PostBackFile("/admin/AddShareFile.aspx", new Dictionary<string, string> { { "txtTitle", "" }, { "btnSave", "上传" } }, "FileUpload1", "a.pdf", new byte[] { 1 });
            Assert.Contains("请填写标题!", c.Html);
            // A .exe is refused, and no row is left for the title 程序 (checked below).
            c.PostBackFile("/admin/AddShareFile.aspx", new Dictionary<string, string> { { "txtTitle", "程序" }, { "btnSave", "上传" } }, "FileUpload1", "a.exe", new byte[] { 1 });
            Assert.Contains("请上传合法的文件格式！", c.Html);
            Assert.Equal(0, site.Sql("select ID from ShareFiles where Title = N'程序'").Rows.Count);

            // The row points at upload/lost.doc, which this test never writes. The download must
            // then report that the file is missing instead of failing.
            site.Sql("insert into ShareFiles (Title, AttachName, AttachType, AttachPath, FileSize, CreatedDate) values (N'已丢失', 'lost.doc', '.doc', 'upload/lost.doc', '1 B', getdate())");
            c.Get("/admin/AddShareFiles.aspx");
            c.PostBack("/admin/AddShareFiles.aspx", new Dictionary<string, string> { { "__EVENTTARGET", RowTarget(c.Html, "已丢失", "LinkButton1") } });
            Assert.Contains("文件不存在", c.Html);
        }

        [Fact]
        public void ResourcesAreAddedListedEditedThroughTheirLinksAndDeleted()
        {
            var c = site.Client().SignIn("admin", "123456");
            // The menu must link to the resource list by its absolute path.
            Assert.Contains("href=\"/teacher/ResourceCenter.aspx\"", c.Get("/teacher/left.aspx"));
            // Two resources are added, so that one can be edited and viewed while the other is
            // deleted.
            foreach (var title in new[] { "第一章课件", "第二章课件" })
            {
                c.Get("/teacher/AddResource.aspx");
                c.PostBack("/teacher/AddResource.aspx", new Dictionary<string, string> {
                    { "DrpPermission", "1" }, { "DrpResourseType", "2" }, { "txtResourseTitle", title }, { "resourceContent", "内容一" }, { "btnAdd", "添加" } });
                // Success comes back as a script alert that sends the browser to
                // ResourceCenter.aspx.
                Assert.Contains("添加成功!!!');window.location.href='ResourceCenter.aspx'", c.Html);
            }
            var row = site.Sql("select ResourceID, Permission, ResourseType, ResourseContent, Author from Resource where ResourseTitle = N'第一章课件'").Rows[0];
            // Joins the four columns so one assertion checks them. The Author stored for an
            // admin's add is 1.
            Assert.Equal("1 2 内容一 1", row[1] + " " + row[2] + " " + row[3] + " " + row[4]);
            string id = row[0].ToString(), other = site.Sql("select ResourceID from Resource where ResourseTitle = N'第二章课件'").Rows[0][0].ToString();

            string list = c.Get("/teacher/ResourceCenter.aspx");
            Assert.Contains("第一章课件", list);
            Assert.Contains("第二章课件", list);
            string edit = "/teacher/AddResource.aspx?Rid=" + id + "&type=Edit";
            // Substring(9) drops "/teacher/", and & becomes &amp;. The list must therefore hold a
            // relative link such as AddResource.aspx?Rid=5&amp;type=Edit.
            Assert.Contains("href='" + edit.Substring(9).Replace("&", "&amp;") + "'", list);
            c.Get(edit);
            Assert.Contains("value=\"第一章课件\"", c.Html);
            // The edit URL with its query is posted back. The same btnAdd button now carries the
            // caption 修改.
            c.PostBack(edit, new Dictionary<string, string> {
                { "DrpPermission", "0" }, { "DrpResourseType", "1" }, { "txtResourseTitle", "第一章课件(修订)" }, { "resourceContent", "内容二" }, { "btnAdd", "修改" } });
            Assert.Contains("修改成功!!!", c.Html);
            row = site.Sql("select ResourseTitle, Permission, ResourseContent from Resource where ResourceID = " + id).Rows[0];
            Assert.Equal("第一章课件(修订) 0 内容二", row[0] + " " + row[1] + " " + row[2]);

            string view = "/teacher/AddResource.aspx?Rid=" + id + "&type=View";
            Assert.Contains("href='" + view.Substring(9).Replace("&", "&amp;") + "'", list);
            c.Get(view);
            Assert.Contains("内容二", c.Html);
            // View mode shows the content but renders no btnAdd button.
            Assert.DoesNotContain("btnAdd", c.Html);

            c.Get("/teacher/ResourceCenter.aspx");
            // The rid field carries the id of the resource to delete, as the list's checked boxes
            // would.
            c.PostBack("/teacher/ResourceCenter.aspx", new Dictionary<string, string> { { "rid", other }, { "btnDel", "删除所选" } });
            Assert.Contains("删除成功", c.Html);
            Assert.Equal(0, site.Sql("select * from Resource where ResourceID = " + other).Rows.Count);
            // The response is the refreshed list, and the edited resource is still in it.
            Assert.Contains("第一章课件(修订)", c.Html);
        }

        [Fact]
        public void AddResourceShowsNeitherAnotherUsersPrivateResourceNorAMissingOne()
        {
            // The resource's Author is 9999, not the admin, and its Permission is 1.
            site.Sql("insert into Resource (Permission, ResourseType, ResourseTitle, ResourseContent, Attachment, Author) values (1, 1, N'他人的资料', N'私有', '', 9999)");
            string id = site.Sql("select ResourceID from Resource where ResourseTitle = N'他人的资料'").Rows[0][0].ToString();
            var c = site.Client().SignIn("admin", "123456");
            // The view page answers 200 but must leave the other user's title out.
            c.Get("/teacher/AddResource.aspx?Rid=" + id + "&type=View");
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
            Assert.DoesNotContain("他人的资料", c.Html);
            // No row with this Rid is expected to exist. The page still answers 200, and the title
            // box carries no value attribute.
            c.Get("/teacher/AddResource.aspx?Rid=999999&type=View");
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
            Assert.DoesNotMatch("<input[^>]*name=\"txtResourseTitle\"[^>]*value=", c.Html);
        }

        [Fact]
        public void ExportWordSendsTheReport()
        {
            // The client is not signed in.
            var c = site.Client();
            c.Get("/exportword.aspx");
            Assert.Equal("report.doc", c.Last.Content.Headers.ContentDisposition.FileName);
            // The download must equal Document/yxch-sjfx.doc in the site folder, byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(site.WebDir, "Document/yxch-sjfx.doc")), Body(c));
        }

        [Fact]
        public void DataAnalyseExportSendsTheUsersResultWhereItExists()
        {
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(Path.Combine(site.WebDir, "TempImageFiles"));
            byte[] content = Encoding.UTF8.GetBytes("{\\rtf1 result}");
            // The file is named Result followed by the user id, then .doc, so userid=777 maps to
            // Result777.doc.
            File.WriteAllBytes(Path.Combine(site.WebDir, "TempImageFiles/Result777.doc"), content);
            var c = site.Client();
            c.Get("/aspx/DataAnalyseExportaspx.aspx?userid=777");
            Assert.StartsWith("Result", c.Last.Content.Headers.ContentDisposition.FileName);
            Assert.Equal(content, Body(c));
            c.Get("/aspx/DataAnalyseExportaspx.aspx?userid=778");
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
            // For a user with no file, the page still answers 200 but sends no
            // Content-Disposition, so nothing is downloaded.
            Assert.Null(c.Last.Content.Headers.ContentDisposition);
        }

        [Fact]
        public void TeamInfoIsServed()
        {
            var c = site.Client();
            c.Get("/aspx/teacher/TeamInfo.aspx");
            Assert.Equal(HttpStatusCode.OK, c.Last.StatusCode);
            // The check is only that the page is served with its title.
            Assert.Contains("<title>班级信息</title>", c.Html);
        }
    }
}
