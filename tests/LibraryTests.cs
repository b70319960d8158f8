/*
 * Calls the business layer directly, without HTTP, against the same database the pages use, to
 * check the rules for users, password checks, department codes, disciplines, the collection
 * switch, and forms built from DA_FormInfo metadata. Each BL call returns a Result whose Success,
 * Message and Tag the tests read, and raw SQL through the fixture then checks what was written.
 * MakeForm seeds a form table, its metadata and its drop-down values, and both TemplateBL tests
 * call it before use.
 */
using System.Collections;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using Xunit;

namespace DORTELOR.Tests
{
    /// <summary>
    /// The rules of the library (the BL over the DA) that the pages rest on, called as the pages call them.
    /// </summary>
    [Collection("site")]
    public class LibraryTests
    {
        readonly SiteFixture site;
        public LibraryTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void UserBLRefusesAnEmptyLongOrTakenLoginName()
        {
            var bl = new UserBL();
            var user = new Users { LoginName = "", UserName = "张三", UserType = UserTypeEnum.教师, UserSate = UserSateEnum.激活 };
            Assert.Contains("用户名不能为空", bl.Add(user).Message);
            // Twenty-six characters already break the limit that the message names as 50, so the
            // check does not count characters alone.
            user.LoginName = new string('长', 26);
            Assert.Contains("用户名长度不能超过50个字符", bl.Add(user).Message);
            user.LoginName = "admin";
            Result r = bl.Add(user);
            Assert.False(r.Success);
            Assert.Contains("已经存在", r.Message);
            user.LoginName = "lib_new";
            Assert.True(bl.Add(user).Success);
            // The user was built with UserTypeEnum.教师, and the row written for it holds 4.
            Assert.Equal(4, System.Convert.ToInt32(site.Sql("select UserType from [User] where LoginName = 'lib_new'").Rows[0][0]));
        }

        [Fact]
        public void VerifyPasswordRefusesAWrongPasswordAndABlockedUser()
        {
            // A user of state 3 is refused with 冻结中 even though the password given matches its
            // stored 'pw'.
            site.Sql("insert into [User] (LoginName, LoginPassWord, UserName, UserType, UserSate) values ('lib_blocked', 'pw', N'冻结', 4, 3)");
            var bl = new UserBL();
            string type;
            Result r = bl.VerifyPassword("admin", "wrong", out type);
            Assert.False(r.Success);
            Assert.Contains("账号/密码有误", r.Message);
            r = bl.VerifyPassword("lib_blocked", "pw", out type);
            Assert.False(r.Success);
            Assert.Contains("冻结中", r.Message);
            // VerifyPassword takes the password in the form it is stored, so the stored value is
            // passed here, not the text typed at sign-in; admin's type comes back through the out
            // parameter as "1".
            Assert.True(bl.VerifyPassword("admin", "14285bca89f1ad3426e0b3ffcfd88b2a", out type).Success);
            Assert.Equal("1", type);
        }

        [Fact]
        public void DepartmentCodeIsAddedUpdatedAndDeletedAndADuplicateRefused()
        {
            var bl = new DA_BaseManagerBL();
            Assert.True(bl.Add_DepCode("D01", "教务处").Success);
            // A second add with code D01 fails even under another name, so codes are unique; the
            // update then changes the name kept under D01.
            Assert.False(bl.Add_DepCode("D01", "学生处").Success);
            Assert.True(bl.Update_DepCode("D01", "教学处").Success);
            Assert.Equal("教学处", site.Sql("select 部门名称 from 部门代码 where 部门代码 = 'D01'").Rows[0][0]);
            Assert.True(bl.Del_DepCode("D01").Success);
            Assert.Equal(0, site.Sql("select * from 部门代码 where 部门代码 = 'D01'").Rows.Count);
        }

        [Fact]
        public void DisciplineIsAddedUpdatedAndDeletedAndADuplicateRefused()
        {
            var bl = new DA_BaseManagerBL();
            var d = new DA_Discipline { DisciplineNo = "610201", DisciplineName = "计算机应用", TwoDepartmentID = "D02" };
            Assert.True(bl.Add_Discipline(d).Success);
            // Adding the same discipline number a second time fails; after the delete,
            // Get_Disciplin finds no row for that number.
            Assert.False(bl.Add_Discipline(d).Success);
            d.DisciplineName = "计算机网络";
            Assert.True(bl.Update_Discipline(d).Success);
            Assert.Equal("计算机网络", site.Sql("select 专业名称 from DA_DisciplineInfo where 专业代码 = '610201'").Rows[0][0]);
            Assert.True(bl.Del_Discipline("610201").Success);
            Assert.Equal(0, bl.Get_Disciplin("610201").Tables[0].Rows.Count);
        }

        [Fact]
        public void CollectionStartsAndStops()
        {
            var bl = new DA_BaseManagerBL();
            // Get_CurrentInfo reads the 当前学校 row for school 10000. CollectStart sets its ReadOnly
            // to 'w' and CollectStop sets 'r', so the database is left in the stopped state.
            CurrentSchool cs = bl.Get_CurrentInfo();
            Assert.Equal("10000", cs.currentSchoolID);
            Assert.True(bl.CollectStart(cs).Success);
            Assert.Equal("w", site.Sql("select ReadOnly from 当前学校").Rows[0][0]);
            Assert.True(bl.CollectStop(cs.currentSchoolID).Success);
            Assert.Equal("r", site.Sql("select ReadOnly from 当前学校").Rows[0][0]);
        }

        void MakeForm()
        {
            // Both steps check first, so MakeForm can run once per test while the table and its
            // metadata stay in the shared database between them. The 性别 column matches the Types
            // of the two 下拉选择数据 rows, which is what turns it into a select.
            site.Sql(@"if not exists (select * from sysobjects where name = '测试表单')
                create table 测试表单 (序号 int identity(1,1) primary key, 学校代码 nvarchar(20), 学年 nvarchar(10), 录入人 nvarchar(50), 二级院系 nvarchar(100), 名称 nvarchar(100), 性别 nvarchar(10))");
            if (site.Sql("select * from DA_FormInfo where 表单名称 = '测试表单'").Rows.Count == 0)
                site.Sql("insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, tablename, 表单说明) values (N'测试表单', '9-9', N'测试表单', N'测试表单', N'测试用的表单');"
                    + "insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'性别', N'男', N'男', 1);"
                    + "insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'性别', N'女', N'女', 2)");
        }

        [Fact]
        public void TemplateBLBuildsTheFormOfATableFromItsMetadata()
        {
            MakeForm();
            // The row ID "-1" stands for a new row, the same value the add pages put in their URL.
            string html = new TemplateBL().GetHtml(OperateTypeEnum.Add, "测试表单", "-1", "10000", "2024");
            Assert.Contains("测试用的表单", html);
            Assert.Contains("name=\"名称\"", html);
            // Line breaks are removed so that .* can reach from the select to its option 女.
            Assert.Matches("<select[^>]*name=\"性别\"[^>]*>.*<option[^>]*>女", html.Replace("\r", "").Replace("\n", ""));
            Assert.Contains("name=\"hidden_TableName\" value=\"测试表单\"", html);
        }

        [Fact]
        public void TemplateBLAddsAndEditsAFormRow()
        {
            MakeForm();
            var bl = new TemplateBL();
            // SubmitData takes the column values in a Hashtable; the "7" and "2024" arguments
            // become the row's 录入人 and 学年, and the new 序号 comes back in Tag.
            Result r = bl.SubmitData(OperateTypeEnum.Add, "测试表单", "10000", new Hashtable { { "名称", "第一行" }, { "性别", "男" } }, "-1", "7", "2024");
            Assert.True(r.Success, r.Message);
            string id = r.Tag.ToString();
            var row = site.Sql("select * from 测试表单 where 序号 = " + id).Rows[0];
            Assert.Equal("第一行", row["名称"]);
            Assert.Equal("7", row["录入人"]);
            Assert.Equal("2024", row["学年"]);
            // An edit uses the same call with the 序号 from Tag in place of "-1".
            Assert.True(bl.SubmitData(OperateTypeEnum.Edit, "测试表单", "10000", new Hashtable { { "名称", "改过" }, { "性别", "女" } }, id, "7", "2024").Success);
            Assert.Equal("改过", site.Sql("select 名称 from 测试表单 where 序号 = " + id).Rows[0][0]);
        }
    }
}
