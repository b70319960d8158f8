/*
 * Fills a read-only statistics page with school figures grouped into eleven sections, each loaded
 * on the first request from its own stored procedure through SysDA. Page_Load reads an "anli"
 * request value and, for the values "1" to "11", adds a style attribute to the container div with
 * that number. It then loads every section whatever that value was. Each section runs one
 * procedure, takes the first row of the first returned table and copies named columns into Label
 * or Literal controls; two sections also bind Repeaters to query results. Every section has its
 * own try/catch that logs the message and moves on, so one failing section leaves the others
 * filled, and the back button posts back, skips all loading and redirects to the search page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;
using System.Data.SqlClient;
using System.Web.UI.WebControls.WebParts;
using System.Data;

/// <summary>
/// ASP.NET assigns each protected control field below from the page control with the same ID before
/// Page_Load runs, so field names must keep matching those IDs. A field with no matching control
/// stays null. The first assignment to it then throws a NullReferenceException inside its section's
/// try block, which is logged and ends that section only, with every later control of the section
/// left at its initial text.
/// </summary>
public class teacher_anlifxi : System.Web.UI.Page
{
    /// <summary>
    /// A click posts the page back. Page_Load then skips all data loading because IsPostBack is
    /// true, and goBackBtn_Click sends the browser to the search page, so this button never
    /// triggers a database call.
    /// </summary>
    protected Button goBackBtn;
    /// <summary>
    /// Filled in the first section from procedure P_Count0. Each control reads the result column
    /// with exactly its own name. Renaming a field here therefore also means changing the column
    /// string in Page_Load, or the DataRow indexer throws an ArgumentException for an unknown
    /// column.
    /// </summary>
    protected Label 机构设置数;
    protected Label 教职工总人数;
    protected Label 教职工专任教师人数;
    protected Label 教职工专任教师比例;
    protected Label 教职工其他人数;
    protected Label 教职工其他比例;
    protected Label 折合在校生数;
    protected Label 全日制在校生数;
    protected Label 全日制高职在校生数;
    protected Label 学生情况其中高中起点人数;
    protected Label 学生情况其中高中起点比例;
    protected Label 学生情况其中中职起点人数;
    protected Label 学生情况其中中职起点比例;
    protected Label 学生情况其中其他人数;
    protected Label 学生情况其中其他起点比例;
    /// <summary>
    /// Also filled from P_Count0, in the same run of assignments as the Labels above. A Literal
    /// writes its Text with no surrounding element, while a Label renders inside a span, so the two
    /// kinds produce different HTML for the same value.
    /// </summary>
    protected Literal 第一轮评估时间;
    protected Literal 第一轮评估结论;
    protected Literal 第二轮评估时间;
    protected Literal 第二轮评估结论;
    protected Literal 未接受评估;
    /// <summary>
    /// One of eleven containers, div1 to div11, that Page_Load may give a style attribute when the
    /// "anli" value is the matching number from "1" to "11". The data of all eleven sections is
    /// loaded whether or not its container receives the attribute, so the choice changes only the
    /// rendered attribute, not the work done.
    /// </summary>
    protected HtmlGenericControl div1;
    /// <summary>
    /// Both are read from P_Count1 under columns named exactly 生师比160 and 生师比2. The digits are part
    /// of the column names, and this class does not compute either value.
    /// </summary>
    protected Label 生师比160;
    protected Label 生师比2;
    protected Label 具有研究生学位教师占专任教师的比例;
    protected Label 生均教学行政用房;
    protected Label 生均教学科研仪器设备值;
    protected Label 生均图书;
    protected Label 百名学生配教学用计算机台数;
    protected Label 网络多媒体教室数;
    protected Label 新增教学科研仪器设备所占比例;
    protected Label 生均年进书量;
    protected Label 生均占地面积;
    protected Label 生均宿舍面积;
    /// <summary>
    /// The computer counts and building areas in this run of Literals are also read from P_Count1,
    /// in one unbroken sequence with the Labels above it. A column missing anywhere in that
    /// sequence leaves every control after it at its initial text.
    /// </summary>
    protected Literal 计算机数合计;
    protected Literal 其中公共机房;
    protected Literal 其中专业机房;
    protected Literal 其中教学用计算机合计;
    protected Literal 其中_教学用计算机;
    protected Literal 总建筑面积;
    protected Literal 其中学校产权校舍建筑面积合计;
    protected Literal 其中非学校产权建筑面积;
    protected Literal 教学行政用房;
    protected Literal 其中普通教室;
    /// <summary>
    /// 比例1 to 比例6 come ready-made from P_Count1 columns of the same names. Nothing in this class
    /// divides one figure by another, so any change to how a ratio is rounded or formatted has to
    /// happen in the procedure.
    /// </summary>
    protected Literal 比例1;
    protected Literal 其中图书馆;
    protected Literal 比例2;
    protected Literal 其中实践场所;
    protected Literal 比例3;
    protected Literal 专用科研用房;
    protected Literal 比例4;
    protected Literal 其中体育馆;
    protected Literal 比例5;
    protected Literal 会堂;
    protected Literal 比例6;
    protected Literal 数字资源量;
    protected Literal 数字资源量其中电子图书;
    protected Literal 工位数;
    protected HtmlGenericControl div2;
    /// <summary>
    /// Filled from P_Count2. Page_Load assigns the seven income amounts first, then their five
    /// ratios, then the expense total with its twelve amounts, then those twelve ratios. Which
    /// controls get a value when a column is missing depends on that assignment order, not on the
    /// order declared here.
    /// </summary>
    protected Literal 学校总收入中的学校总收入;
    protected Literal 学校经费总收入_折合在校生总数;
    protected Literal 学费收入;
    protected Literal 学费收入比例;
    protected Literal 财政经常性补助收入;
    protected Literal 财政经常性补助收入比例;
    protected Literal 中央地方财政专项投入;
    protected Literal 中央地方财政专项投入比例;
    protected Literal 社会捐赠金额;
    protected Literal 社会捐赠金额比例;
    protected Literal 其他收入总额;
    protected Literal 其他收入总额比例;
    protected Literal 经费支出中的学校总支出;
    protected Literal 征地;
    protected Literal 征地比例;
    protected Literal 基础设施建设;
    protected Literal 基础设施建设比例;
    protected Literal 设备采购合计;
    protected Literal 设备采购合计比例;
    protected Literal 教学改革研究项目金额;
    protected Literal 教学改革研究项目金额比例;
    protected Literal 师资建设项目金额;
    protected Literal 师资建设项目金额比例;
    protected Literal 图书购置费;
    protected Literal 图书购置费比例;
    protected Literal 日常教学经费合计;
    protected Literal 日常教学经费合计比例;
    protected Literal 实验实训耗材;
    protected Literal 实验实训耗材比例;
    protected Literal 实习专项;
    protected Literal 实习专项比例;
    protected Literal 聘请兼职教师费用;
    protected Literal 聘请兼职教师费用比例;
    protected Literal 体育维持费;
    protected Literal 体育维持费比例;
    /// <summary>
    /// These two read the P_Count2 columns 其他 and 其他比例. P_Count3 returns columns with the same
    /// names, which go to 其他3 and 其他比例3. P_Count5's 其他比例 goes to lt_其他比例, so each control is tied
    /// to its procedure and not to the column name alone.
    /// </summary>
    protected Literal 其他;
    protected Literal 其他比例;
    protected Literal 其他支出总额;
    protected Literal 其他支出总额比例;
    protected HtmlGenericControl div3;
    /// <summary>
    /// The 3 suffix keeps this Literal apart from the Label 折合在校生数. Both read a column named
    /// 折合在校生数, this one from P_Count3 and the Label from P_Count0, so the two can show different
    /// numbers on the same page.
    /// </summary>
    protected Literal 折合在校生数3;
    protected Literal 全日制高职在校生总数3;
    protected Literal 全日制高职在校生总数比例3;
    protected Literal 其他3;
    protected Literal 其他比例3;
    protected Literal 专业设置总数;
    protected Literal 专业生均数;
    protected Literal 招生专业;
    protected Literal 招生专业比例;
    protected Literal 新增专业;
    protected Literal 新增专业比例;
    protected Literal 停招专业;
    protected Literal 停招专业比例;
    protected Literal 撤销专业;
    protected Literal 撤销专业比例;
    protected Literal 实际录取数小于计划;
    protected Literal 实际录取数小于计划比例;
    protected Literal 学生取得省部级及以上技能大赛获奖数;
    protected Literal 学生取得省部级及以上科技文化作品获奖数;
    protected HtmlGenericControl div4;
    /// <summary>
    /// Seven Literals filled from P_Count4, each from the column with the same name. 数字资源总量 here is
    /// a separate control and column from 数字资源量 in the P_Count1 section.
    /// </summary>
    protected Literal 学校领导班子人数;
    protected Literal 校领导走访实习点平均数;
    protected Literal 校领导听课的平均数;
    protected Literal 校领导参与评教比例;
    protected Literal 数字资源总量;
    protected Literal 全日制高职在校生总数占专职政治辅导员总数比例;
    protected Literal 高职生均奖助金额;
    protected HtmlGenericControl div5;
    /// <summary>
    /// The 未折算 and 折算 groups come from P_Count5 as two parallel sets, each a total, four counts and
    /// four ratios. The code copies both sets unchanged and never checks that the counts add up to
    /// the total or that the ratios sum to one.
    /// </summary>
    protected Literal 未折算总数;
    protected Literal 未折算校内专任教师总数;
    protected Literal 未折算校内兼课人员总数;
    protected Literal 未折算校外兼职教师总数;
    protected Literal 未折算校外兼课教师总数;
    protected Literal 未折算校内专任教师比例;
    protected Literal 未折算校内兼课人员比例;
    protected Literal 未折算校外兼职教师比例;
    protected Literal 未折算校外兼课教师比例;
    protected Literal 折算总数;
    protected Literal 折算校内专任教师总数;
    protected Literal 折算校内兼课人员总数;
    protected Literal 折算校外兼职教师总数;
    protected Literal 折算校外兼课教师总数;
    protected Literal 折算校内专任教师比例;
    protected Literal 折算校内兼课人员比例;
    protected Literal 折算校外兼职教师比例;
    protected Literal 折算校外兼课教师比例;
    /// <summary>
    /// A control with the lt_ prefix reads the column named by the rest of its identifier, so
    /// lt_性别结构_男合计 shows column 性别结构_男合计. P_Count5 must return every such column, because one
    /// missing name throws and stops the whole section at that point.
    /// </summary>
    protected Literal lt_性别结构_男合计;
    /// <summary>
    /// The 611, 621, 631 and 641 variants are separate columns, each copied into its own control.
    /// This class treats each number only as part of a column name and does no grouping or summing
    /// across them.
    /// </summary>
    protected Literal lt_611_男总数;
    protected Literal lt_621_男总数;
    protected Literal lt_631_男总数;
    protected Literal lt_641_男总数;
    protected Literal lt_性别结构_男比例;
    protected Literal lt_611_男比例;
    protected Literal lt_621_男比例;
    protected Literal lt_631_男比例;
    protected Literal lt_641_男比例;
    protected Literal lt_性别结构_女合计;
    protected Literal lt_611_女总数;
    protected Literal lt_621_女总数;
    protected Literal lt_631_女总数;
    protected Literal lt_641_女总数;
    protected Literal lt_性别结构_女比例;
    protected Literal lt_611_女比例;
    protected Literal lt_621_女比例;
    protected Literal lt_631_女比例;
    protected Literal lt_641_女比例;
    protected Literal lt_35以下;
    protected Literal lt_611_35以下总和;
    protected Literal lt_621_35以下总和;
    protected Literal lt_631_35以下总和;
    protected Literal lt_641_35以下总和;
    protected Literal lt_35以下比例;
    protected Literal lt_611_35以下比例;
    protected Literal lt_621_35以下比例;
    protected Literal lt_631_35以下比例;
    protected Literal lt_641_35以下比例;
    protected Literal lt_36_45;
    protected Literal lt_611_36_45总和;
    protected Literal lt_621_36_45总和;
    protected Literal lt_631_36_45总和;
    protected Literal lt_641_36_45总和;
    protected Literal lt_36_45比例;
    protected Literal lt_611_36_45比例;
    protected Literal lt_621_36_45比例;
    protected Literal lt_631_36_45比例;
    protected Literal lt_641_36_45比例;
    protected Literal lt_46_60;
    protected Literal lt_611_46_60总和;
    protected Literal lt_621_46_60总和;
    protected Literal lt_631_46_60总和;
    protected Literal lt_641_46_60总和;
    protected Literal lt_46_60比例;
    protected Literal lt_611_46_60比例;
    protected Literal lt_621_46_60比例;
    protected Literal lt_631_46_60比例;
    protected Literal lt_641_46_60比例;
    protected Literal lt_61以上;
    protected Literal lt_611_61以上总和;
    protected Literal lt_621_61以上总和;
    protected Literal lt_631_61以上总和;
    protected Literal lt_641_61以上总和;
    protected Literal lt_61以上比例;
    protected Literal lt_611_61以上比例;
    protected Literal lt_621_61以上比例;
    protected Literal lt_631_61以上比例;
    protected Literal lt_641_61以上比例;
    protected Literal lt_高级;
    protected Literal lt_611_高级;
    protected Literal lt_621_高级;
    protected Literal lt_631_高级;
    protected Literal lt_641_高级;
    protected Literal lt_高级比例;
    protected Literal lt_611_高级比例;
    protected Literal lt_621_高级比例;
    protected Literal lt_631_高级比例;
    protected Literal lt_641_高级比例;
    protected Literal lt_中级总和;
    protected Literal lt_611_中级总和;
    protected Literal lt_621_中级总和;
    protected Literal lt_631_中级总和;
    protected Literal lt_641_中级总和;
    protected Literal lt_中级比例;
    protected Literal lt_611_中级比例;
    protected Literal lt_621_中级比例;
    protected Literal lt_631_中级比例;
    protected Literal lt_641_中级比例;
    protected Literal lt_初级总和;
    protected Literal lt_611_初级总和;
    protected Literal lt_621_初级总和;
    protected Literal lt_631_初级总和;
    protected Literal lt_641_初级总和;
    protected Literal lt_初级比例;
    protected Literal lt_611_初级比例;
    protected Literal lt_621_初级比例;
    protected Literal lt_631_初级比例;
    protected Literal lt_641_初级比例;
    protected Literal lt_其他总和;
    protected Literal lt_611_其他总和;
    protected Literal lt_621_其他总和;
    protected Literal lt_631_其他总和;
    protected Literal lt_641_其他总和;
    protected Literal lt_其他比例;
    protected Literal lt_611_其他比例;
    protected Literal lt_621_其他比例;
    protected Literal lt_631_其他比例;
    protected Literal lt_641_其他比例;
    /// <summary>
    /// From here the education, degree and minority rows have only the 611 and 621 variants beside
    /// the total. Each of these groups therefore reads three columns, where the gender, age, title
    /// and course groups read five.
    /// </summary>
    protected Literal lt_博士研究生总数;
    protected Literal lt_611_博士研究生总数;
    protected Literal lt_621_博士研究生总数;
    protected Literal lt_博士研究生比例;
    protected Literal lt_611_博士研究生比例;
    protected Literal lt_621_博士研究生比例;
    protected Literal lt_硕士研究生总数;
    protected Literal lt_611_硕士研究生总数;
    protected Literal lt_621_硕士研究生总数;
    protected Literal lt_硕士研究生比例;
    protected Literal lt_611_硕士研究生比例;
    protected Literal lt_621_硕士研究生比例;
    protected Literal lt_大学总数;
    protected Literal lt_611_大学总数;
    protected Literal lt_621_大学总数;
    protected Literal lt_大学比例;
    protected Literal lt_611_大学比例;
    protected Literal lt_621_大学比例;
    protected Literal lt_专科总数;
    protected Literal lt_611_专科总数;
    protected Literal lt_621_专科总数;
    protected Literal lt_专科比例;
    protected Literal lt_611_专科比例;
    protected Literal lt_621_专科比例;
    protected Literal lt_专科以下总数;
    protected Literal lt_611_专科以下总数;
    protected Literal lt_621_专科以下总数;
    protected Literal lt_专科以下比例;
    protected Literal lt_611_专科以下比例;
    protected Literal lt_621_专科以下比例;
    protected Literal lt_博士总数;
    protected Literal lt_611_博士总数;
    protected Literal lt_621_博士总数;
    protected Literal lt_博士比例;
    protected Literal lt_611_博士比例;
    protected Literal lt_621_博士比例;
    protected Literal lt_硕士总数;
    protected Literal lt_611_硕士总数;
    protected Literal lt_621_硕士总数;
    protected Literal lt_硕士比例;
    protected Literal lt_611_硕士比例;
    protected Literal lt_621_硕士比例;
    protected Literal lt_学士总数;
    protected Literal lt_611_学士总数;
    protected Literal lt_621_学士总数;
    protected Literal lt_学士比例;
    protected Literal lt_611_学士比例;
    protected Literal lt_621_学士比例;
    /// <summary>
    /// Has no lt_ prefix, yet it is filled in the same P_Count5 section as the lt_ controls around
    /// it, from a column with exactly this name.
    /// </summary>
    protected Literal 双师素质教师数;
    protected Literal lt_少数民族总数;
    protected Literal lt_611_少数民族总数;
    protected Literal lt_621_少数民族总数;
    protected Literal lt_少数民族比例;
    protected Literal lt_611_少数民族比例;
    protected Literal lt_621_少数民族比例;
    protected Literal lt_课程总数;
    protected Literal lt_611_课程总数;
    protected Literal lt_621_课程总数;
    protected Literal lt_631_课程总数;
    protected Literal lt_641_课程总数;
    protected Literal lt_课程比例;
    protected Literal lt_611_课程比例;
    protected Literal lt_621_课程比例;
    protected Literal lt_631_课程比例;
    protected Literal lt_641_课程比例;
    protected Literal lt_A类总数;
    protected Literal lt_611_A类总数;
    protected Literal lt_621_A类总数;
    protected Literal lt_631_A类总数;
    protected Literal lt_641_A类总数;
    protected Literal lt_A类比例;
    protected Literal lt_611_A类比例;
    protected Literal lt_621_A类比例;
    protected Literal lt_631_A类比例;
    protected Literal lt_641_A类比例;
    protected Literal lt_B类总数;
    protected Literal lt_611_B类总数;
    protected Literal lt_621_B类总数;
    protected Literal lt_631_B类总数;
    protected Literal lt_641_B类总数;
    protected Literal lt_B类比例;
    protected Literal lt_611_B类比例;
    protected Literal lt_621_B类比例;
    protected Literal lt_631_B类比例;
    protected Literal lt_641_B类比例;
    protected Literal lt_C类总数;
    protected Literal lt_611_C类总数;
    protected Literal lt_621_C类总数;
    protected Literal lt_631_C类总数;
    protected Literal lt_641_C类总数;
    protected Literal lt_C类比例;
    protected Literal lt_611_C类比例;
    protected Literal lt_621_C类比例;
    protected Literal lt_631_C类比例;
    protected Literal lt_641_C类比例;
    protected Literal lt_公共课总数;
    protected Literal lt_611_公共课总数;
    protected Literal lt_621_公共课总数;
    protected Literal lt_631_公共课总数;
    protected Literal lt_641_公共课总数;
    protected Literal lt_公共课比例;
    protected Literal lt_611_公共课比例;
    protected Literal lt_621_公共课比例;
    protected Literal lt_631_公共课比例;
    protected Literal lt_641_公共课比例;
    protected Literal lt_专业基础课总数;
    protected Literal lt_611_专业基础课总数;
    protected Literal lt_621_专业基础课总数;
    protected Literal lt_631_专业基础课总数;
    protected Literal lt_641_专业基础课总数;
    protected Literal lt_专业基础课比例;
    protected Literal lt_611_专业基础课比例;
    protected Literal lt_621_专业基础课比例;
    protected Literal lt_631_专业基础课比例;
    protected Literal lt_641_专业基础课比例;
    protected Literal lt_专业课总数;
    protected Literal lt_611_专业课总数;
    protected Literal lt_621_专业课总数;
    protected Literal lt_631_专业课总数;
    protected Literal lt_641_专业课总数;
    protected Literal lt_专业课比例;
    protected Literal lt_611_专业课比例;
    protected Literal lt_621_专业课比例;
    protected Literal lt_631_专业课比例;
    protected Literal lt_641_专业课比例;
    /// <summary>
    /// Workload and weekly-hour averages exist only per group, with no overall control. The values
    /// arrive already averaged from P_Count5 and are shown as returned.
    /// </summary>
    protected Literal lt_611_平均教学工作量;
    protected Literal lt_621_平均教学工作量;
    protected Literal lt_631_平均教学工作量;
    protected Literal lt_641_平均教学工作量;
    protected Literal lt_611_平均周学时;
    protected Literal lt_621_平均周学时;
    protected Literal lt_631_平均周学时;
    protected Literal lt_641_平均周学时;
    protected Literal 双师素质教师占专任教师的比例;
    protected Literal 专业教师中双师素质教师数;
    protected Literal 专业教师中双师素质教师占专任教师的比例;
    protected Literal 具有高级职务教师占专任教师的比例;
    protected Literal 省级及以上教学名师数;
    /// <summary>
    /// Bound to the rows of View_行政所属专业名称主要 before P_Count5 runs, so its items appear even when
    /// P_Count5 later fails. If the view query itself throws, neither this repeater nor any
    /// P_Count5 control is filled, since both share one try block.
    /// </summary>
    protected Repeater rpzhuyao;
    protected HtmlGenericControl div6;
    /// <summary>
    /// Filled from P_Count7. Ratios and counts are taken as strings, just as the procedure returns
    /// them; no formatting, rounding or percent sign is added in this class.
    /// </summary>
    protected Literal 有合作企业的专业数占专业设置总数比例;
    protected Literal 合作企业订单培养人数占全日制高职在校生人数比例;
    protected Literal 企业录用顶岗实习毕业生比例;
    protected Literal 校企合作共同开发课程门数占开设课程总门数比例;
    protected Literal 专业拥有校企合作共同开发教材数;
    protected Literal 学校为企业技术服务年收入;
    protected Literal 学校为合作企业年培训员工;
    protected HtmlGenericControl div7;
    /// <summary>
    /// Filled from P_Count8. Page_Load assigns these in a different order from this declaration
    /// list, beginning with the staff-education ratio and ending with 已制定的文件总数. For a missing
    /// column, only the assignment order decides which controls still got values.
    /// </summary>
    protected Literal 已制定的文件总数;
    protected Literal 评教客体覆盖面;
    protected Literal 学生参与评教比例;
    protected Literal 同行参与评教比例;
    protected Literal 社会参与评教比例;
    protected Literal 具有本科及以上学历的专职教学管理人数占专职教学管理人员总数比例;
    protected Literal 专职督导人员平均周工作时间;
    protected HtmlGenericControl div8;
    /// <summary>
    /// The single-value Literals here come from the first row of P_Count12. They are separate from
    /// the two Repeaters below, which are bound to whole tables earlier in the same section.
    /// </summary>
    protected Literal lt_专业设置总数;
    protected Literal lt_招生专业数;
    protected Literal lt_新增专业数;
    protected Literal lt_停招专业数;
    protected Literal lt_撤销专业数;
    protected Literal lt_重点专业国家级;
    protected Literal lt_重点专业省级;
    protected Literal lt_重点专业为国家级比例;
    protected Literal lt_特色专业国家级;
    protected Literal lt_特色专业省级;
    protected Literal lt_特色专业省级比例;
    protected Literal lt_开设课程总数;
    protected Literal lt_开设课程A类课程数;
    protected Literal lt_开设课程B类课程数;
    protected Literal lt_开设课程C类课程数;
    protected Literal lt_课程设置公共课;
    protected Literal lt_课程设置专业基础课;
    protected Literal lt_课程设置专业课;
    protected Literal lt_专任教师授课情况课程总数;
    protected Literal lt_专任教师授课情况A类课程数;
    protected Literal lt_专任教师授课情况B类课程数;
    protected Literal lt_专任教师授课情况C类课程数;
    protected Literal lt_专任教师授课情况公共课;
    protected Literal lt_专任教师授课情况专业基础课;
    protected Literal lt_专任教师授课情况专业课;
    protected Literal lt_精品课程情况国家级;
    protected Literal lt_精品课程情况省市级;
    protected Literal lt_精品课程情况比例;
    protected Literal lt_毕业生获得符合专业面向的职业资格证书率;
    protected Literal lt_中级及以上职业资格证书种类数;
    protected Literal lt_专业课程类型结构专业代码;
    protected Literal lt_专业课程类型结构专业代码专业名称;
    protected Literal lt_专业课程类型结构专业方向代码;
    protected Literal lt_专业课程类型结构专业方向名称;
    protected Literal lt_专业课程类型结构总课时数;
    protected Literal lt_专业课程类型结构课时数A类;
    protected Literal lt_专业课程类型结构课时数A类比例;
    protected Literal lt_专业课程类型结构课时数B类;
    protected Literal lt_专业课程类型结构课时数B类比例;
    protected Literal lt_专业课程类型结构课时数C类;
    protected Literal lt_专业课程类型结构课时数C类比例;
    protected Literal lt_专业课程类型结构课证融通课程课时数;
    protected Literal lt_专业课程类型结构课证融通课程比例;
    /// <summary>
    /// Bound to every row of table 课程设置_专业课程类型结构, with no filter or ordering in the query. Its item
    /// template decides which columns are displayed.
    /// </summary>
    protected Repeater rp_专业课程类型结构;
    protected Literal lt_专业课程属性结构专业代码;
    protected Literal lt_专业课程属性结构专业名称;
    protected Literal lt_专业课程属性结构专业方向代码;
    protected Literal lt_专业课程属性结构专业方向名称;
    protected Literal lt_专业课程属性结构总课时数;
    protected Literal lt_专业课程属性结构公共课课时数;
    protected Literal lt_专业课程属性结构公共课课时数比例;
    protected Literal lt_专业课程属性结构专业基础课课时数;
    protected Literal lt_专业课程属性结构专业基础课比例;
    protected Literal lt_专业课程属性结构专业课课时数;
    protected Literal lt_专业课程属性结构专业课比例;
    /// <summary>
    /// Bound the same way to every row of 课程设置_专业课程属性结构. Page_Load reuses one DataSet variable for
    /// both queries, and the first Repeater keeps the data it was already bound to.
    /// </summary>
    protected Repeater rp_专业课程属性结构;
    protected HtmlGenericControl div9;
    /// <summary>
    /// Filled from P_Count10, the largest single-procedure section. Most of its controls come in
    /// triples of graduates, employed and ratio for each admission route. The rest are counts and
    /// ratios for employer satisfaction, reasons for applying, veterans and student origin, all
    /// copied as returned.
    /// </summary>
    protected Literal lt_计划招生数;
    protected Literal lt_实际录取数人数;
    protected Literal lt_实际录取数比例;
    protected Literal lt_实际报到数人数;
    protected Literal lt_实际报到数比例;
    protected Literal lt_毕业生数;
    protected Literal lt_就业人数;
    protected Literal lt_就业比例;
    protected Literal lt_普通高中生毕业生数;
    protected Literal lt_普通高中生就业数;
    protected Literal lt_普通高中生比例;
    protected Literal lt_三校生毕业生数;
    protected Literal lt_三校生就业数;
    protected Literal lt_三校生比例;
    protected Literal lt_3加2毕业生数;
    protected Literal lt_3加2就业数;
    protected Literal lt_3加2比例;
    protected Literal lt_五年制高职毕业生数;
    protected Literal lt_五年制高职就业数;
    protected Literal lt_五年制高职比例;
    protected Literal lt_基于高考的知识加技能招生毕业生数;
    protected Literal lt_基于高考的知识加技能招生就业数;
    protected Literal lt_基于高考的知识加技能招生比例;
    protected Literal lt_基于高考直接招生毕业生数;
    protected Literal lt_基于高考直接招生就业数;
    protected Literal lt_基于高考直接招生比例;
    protected Literal lt_对口招生毕业生数;
    protected Literal lt_对口招生就业数;
    protected Literal lt_对口招生比例;
    protected Literal lt_单独考试招生毕业生数;
    protected Literal lt_单独考试招生就业数;
    protected Literal lt_单独考试招生比例;
    protected Literal lt_综合评价招生毕业生数;
    protected Literal lt_综合评价招生就业数;
    protected Literal lt_综合评价招生比例;
    protected Literal lt_中高职贯通的招生毕业生数;
    protected Literal lt_中高职贯通的招生就业数;
    protected Literal lt_中高职贯通的招生比例;
    protected Literal lt_技能拔尖人才免试招生毕业生数;
    protected Literal lt_技能拔尖人才免试招生就业数;
    protected Literal lt_技能拔尖人才免试招生比例;
    protected Literal lt_其他毕业生数;
    protected Literal lt_其他就业数;
    /// <summary>
    /// Reads a column named 762其他比例, and the lt_763 pair reads 763其他人数 and 763其他比例. The number
    /// prefix is part of those column names, while its companions lt_其他毕业生数 and lt_其他就业数 read
    /// unprefixed names.
    /// </summary>
    protected Literal lt_762其他比例;
    protected Literal lt_上届毕业生情况;
    protected Literal lt_12月31日就业人数;
    protected Literal lt_12月31日就业比例;
    protected Literal lt_用人单位满意度情况人数;
    protected Literal lt_用人单位满意度情况比例;
    protected Literal lt_一般满意人数;
    protected Literal lt_一般满意比例;
    protected Literal lt_不满意人数;
    protected Literal lt_不满意比例;
    protected Literal lt_学生报考本校原因人数;
    protected Literal lt_学生报考本校原因比例;
    protected Literal lt_专业爱好人数;
    protected Literal lt_专业爱好比例;
    protected Literal lt_就业优势人数;
    protected Literal lt_就业优势比例;
    protected Literal lt_技能培养人数;
    protected Literal lt_技能培养比例;
    protected Literal lt_地理位置人数;
    protected Literal lt_地理位置比例;
    protected Literal lt_他人推荐人数;
    protected Literal lt_他人推荐比例;
    protected Literal lt_763其他人数;
    protected Literal lt_763其他比例;
    protected Literal lt_学校当年招生总数;
    protected Literal lt_当年复转军人招生数;
    protected Literal lt_当年退役士兵招生数;
    protected Literal lt_学校当年在校生总数;
    protected Literal lt_在校生中的复转军人数;
    protected Literal lt_在校生中的退役士兵数;
    protected Literal lt_学校当年社会培训总数;
    protected Literal lt_社会培训中的复转军人;
    protected Literal lt_社会培训中的退役士兵;
    protected Literal lt_在校学生的地区户口所在地及民族等情况在校生总数;
    protected Literal lt_在校学生的地区户口所在地及民族等情况外省学生数;
    protected Literal lt_在校学生的地区户口所在地及民族等情况比例;
    protected Literal lt_西部地区学生数;
    protected Literal lt_西部地区学生数比例;
    protected Literal lt_常住户口所在地为农村的学生数;
    protected Literal lt_常住户口所在地为农村的学生数比例;
    protected Literal lt_贫困地区学生数;
    protected Literal lt_贫困地区学生数比例;
    protected Literal lt_少数民族学生数;
    protected Literal lt_少数民族学生数比例;
    protected Literal lt_国际学生数;
    protected Literal lt_境外学生数;
    protected Literal lt_学校职业技能鉴定站为社会鉴定总数;
    protected Literal lt_学校获得社会捐赠的总数;
    protected HtmlGenericControl div10;
    /// <summary>
    /// Filled from P_Count11. As in every other section, each control takes the text of one column
    /// from the first row, with no arithmetic here.
    /// </summary>
    protected Literal lt_年生均财政拨款水平;
    protected Literal lt_生均教学仪器设备值;
    protected Literal lt_生均教学及辅助行政办公用房面积;
    protected Literal lt_每百名学生拥有教学用终端;
    protected Literal lt_生均校内实践教学工位数;
    /// <summary>
    /// These show whatever text the columns 公式一, 公式二 and 公式三 hold. No formula is evaluated or built
    /// in this class.
    /// </summary>
    protected Literal lt_公式一;
    protected Literal lt_公式二;
    protected Literal lt_公式三;
    protected Literal lt_双师型教师比例;
    protected Literal lt_A类课程;
    protected Literal lt_B类课程;
    protected Literal lt_C类课程;
    protected Literal lt_总课程数;
    protected Literal lt_企业订单学生所占比例;
    protected Literal lt_年支付企业兼职教师课酬;
    protected Literal lt_企业提供的校内实践教学设备值;
    protected Literal lt_专业总数;
    protected Literal lt_学生人数;
    protected Literal lt_直接就业率;
    protected Literal lt_政府购买服务到款额;
    protected Literal lt_技术服务到款额;
    protected HtmlGenericControl div11;
    protected HtmlForm form1;

    /// <summary>
    /// A new page instance is created for every request, so this starts each request as an empty
    /// string. Only a non-postback request sets it from "anli", so it stays empty during the
    /// back-button postback.
    /// </summary>
    protected string anli = string.Empty;
    //记录日志
    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Handles page load. On the first request it sets the chosen container's attribute, then runs
    /// eleven independent sections in a fixed order. No section reads another's results, but each
    /// needs its own try/catch so that one failing procedure leaves the rest intact.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // All data reading is inside this check, so postbacks such as the back button do no
        // database work and only run their event handler.
        if (!IsPostBack)
        {
            #region 获得传过来要显示哪个案例
            // Request.Params searches the query string, form, cookies and server variables in
            // turn, so a form field or cookie named anli is also picked up. It returns null when
            // the key is absent.
            anli = Request.Params["anli"];
            // A null or empty value skips the switch, so no container receives the added style
            // attribute, but every section below still loads.
            if (!string.IsNullOrEmpty(anli))
            {
                // Strings are compared exactly: "1" through "11" each select one container. Values
                // such as "01", " 1" or "12" match no case and, with no default branch, change
                // nothing. For example, anli=10 adds the attribute to div10 only.
                switch (anli)
                {
                    // Attributes.Add sets the style attribute of the rendered element, replacing
                    // any style the div already carried. Only the matching case runs, so at most
                    // one container is changed per request.
                    case "1":
                        div1.Attributes.Add("style", "diplay:block");
                        break;
                    case "2":
                        div2.Attributes.Add("style", "diplay:block");
                        break;
                    case "3":
                        div3.Attributes.Add("style", "diplay:block");
                        break;
                    case "4":
                        div4.Attributes.Add("style", "diplay:block");
                        break;
                    case "5":
                        div5.Attributes.Add("style", "diplay:block");
                        break;
                    case "6":
                        div6.Attributes.Add("style", "diplay:block");
                        break;
                    case "7":
                        div7.Attributes.Add("style", "diplay:block");
                        break;
                    case "8":
                        div8.Attributes.Add("style", "diplay:block");
                        break;
                    case "9":
                        div9.Attributes.Add("style", "diplay:block");
                        break;
                    case "10":
                        div10.Attributes.Add("style", "diplay:block");
                        break;
                    case "11":
                        div11.Attributes.Add("style", "diplay:block");
                        break;
                }
            }
            #endregion
            #region 学校概况
            // Section 学校概况, from P_Count0. If the procedure returns no result set, Tables[0]
            // throws IndexOutOfRangeException. The catch below logs it with this section's prefix
            // and the page still renders.
            try
            {
                SysDA da = new SysDA();
                // Only the procedure name is passed, with no parameters. Nothing from the request,
                // such as anli or year, reaches the query, so every request sees the same figures.
                DataTable dt= da .ExecuteProcReturnDS("P_Count0").Tables[0];
                // Zero rows leave every control in this section at its initial text without
                // raising an error. With more than one row, only row 0 is read and the rest are
                // ignored.
                if (dt.Rows.Count > 0)
                {
                    // ToString turns a database NULL (DBNull) into an empty string. Numbers and
                    // dates are formatted with the current thread's culture, so the same value can
                    // display differently under another server culture.
                    机构设置数.Text = dt.Rows[0]["机构设置数"].ToString();
                    教职工总人数.Text = dt.Rows[0]["教职工总人数"].ToString();
                    教职工专任教师人数.Text=dt.Rows[0]["教职工专任教师人数"].ToString();
                    教职工专任教师比例.Text = dt.Rows[0]["教职工专任教师比例"].ToString();
                    教职工其他人数.Text = dt.Rows[0]["教职工其他人数"].ToString();
                    教职工其他比例.Text = dt.Rows[0]["教职工其他比例"].ToString();
                    折合在校生数.Text = dt.Rows[0]["折合在校生数"].ToString();
                    全日制在校生数.Text = dt.Rows[0]["全日制在校生数"].ToString();
                    全日制高职在校生数.Text = dt.Rows[0]["全日制高职在校生数"].ToString();
                    学生情况其中高中起点人数.Text = dt.Rows[0]["学生情况其中高中起点人数"].ToString();
                    学生情况其中高中起点比例.Text = dt.Rows[0]["学生情况其中高中起点比例"].ToString();
                    学生情况其中中职起点人数.Text = dt.Rows[0]["学生情况其中中职起点人数"].ToString();
                    学生情况其中中职起点比例.Text = dt.Rows[0]["学生情况其中中职起点比例"].ToString();
                    学生情况其中其他人数.Text = dt.Rows[0]["学生情况其中其他人数"].ToString();
                    学生情况其中其他起点比例.Text = dt.Rows[0]["学生情况其中其他起点比例"].ToString();
                    // Evaluation times also go through ToString. If the column is a date type, the
                    // display follows the current culture's default date-and-time pattern, time
                    // part included.
                    第一轮评估时间.Text = dt.Rows[0]["第一轮评估时间"].ToString();
                    第一轮评估结论.Text = dt.Rows[0]["第一轮评估结论"].ToString();
                    第二轮评估时间.Text = dt.Rows[0]["第二轮评估时间"].ToString();
                    第二轮评估结论.Text = dt.Rows[0]["第二轮评估结论"].ToString();
                    未接受评估.Text = dt.Rows[0]["未接受评估"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, at Info level, behind a section prefix. The exception
                // type and stack trace are dropped, so a missing column and a failed connection
                // can be told apart only by their message text.
                log.Info("学校概况：" + ex.Message);
            }
            #endregion

            #region 基本办学条件
            try
            {
                // Section 基本办学条件, from P_Count1. The variables da and dt are declared again in
                // every try block and are scoped to it, so nothing carries over between sections.
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count1").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    生师比160.Text = dt.Rows[0]["生师比160"].ToString();
                    生师比2.Text = dt.Rows[0]["生师比2"].ToString();
                    具有研究生学位教师占专任教师的比例.Text = dt.Rows[0]["具有研究生学位教师占专任教师的比例"].ToString();
                    生均教学行政用房.Text = dt.Rows[0]["生均教学行政用房"].ToString();
                    生均教学科研仪器设备值.Text = dt.Rows[0]["生均教学科研仪器设备值"].ToString();
                    生均图书.Text = dt.Rows[0]["生均图书"].ToString();
                    百名学生配教学用计算机台数.Text = dt.Rows[0]["百名学生配教学用计算机台数"].ToString();
                    网络多媒体教室数.Text = dt.Rows[0]["网络多媒体教室数"].ToString();
                    新增教学科研仪器设备所占比例.Text = dt.Rows[0]["新增教学科研仪器设备所占比例"].ToString();
                    生均年进书量.Text = dt.Rows[0]["生均年进书量"].ToString();
                    生均占地面积.Text = dt.Rows[0]["生均占地面积"].ToString();
                    生均宿舍面积.Text = dt.Rows[0]["生均宿舍面积"].ToString();
                    计算机数合计.Text = dt.Rows[0]["计算机数合计"].ToString();
                    其中公共机房.Text = dt.Rows[0]["其中公共机房"].ToString();
                    其中专业机房.Text = dt.Rows[0]["其中专业机房"].ToString();
                    其中教学用计算机合计.Text = dt.Rows[0]["其中教学用计算机合计"].ToString();
                    其中_教学用计算机.Text = dt.Rows[0]["其中_教学用计算机"].ToString();
                    总建筑面积.Text = dt.Rows[0]["总建筑面积"].ToString();
                    其中学校产权校舍建筑面积合计.Text = dt.Rows[0]["其中学校产权校舍建筑面积合计"].ToString();
                    其中非学校产权建筑面积.Text = dt.Rows[0]["其中非学校产权建筑面积"].ToString();
                    教学行政用房.Text = dt.Rows[0]["教学行政用房"].ToString();
                    其中普通教室.Text = dt.Rows[0]["其中普通教室"].ToString();
                    // Ratios are interleaved with the areas they follow. A missing 比例 column
                    // therefore also stops the area assignments after it, because assignment order
                    // alone decides what gets filled.
                    比例1.Text = dt.Rows[0]["比例1"].ToString();
                    其中图书馆.Text = dt.Rows[0]["其中图书馆"].ToString();
                    比例2.Text = dt.Rows[0]["比例2"].ToString();
                    其中实践场所.Text = dt.Rows[0]["其中实践场所"].ToString();
                    比例3.Text = dt.Rows[0]["比例3"].ToString();
                    专用科研用房.Text = dt.Rows[0]["专用科研用房"].ToString();
                    比例4.Text = dt.Rows[0]["比例4"].ToString();
                    其中体育馆.Text = dt.Rows[0]["其中体育馆"].ToString();
                    比例5.Text = dt.Rows[0]["比例5"].ToString();
                    会堂.Text = dt.Rows[0]["会堂"].ToString();
                    比例6.Text = dt.Rows[0]["比例6"].ToString();
                    数字资源量.Text = dt.Rows[0]["数字资源量"].ToString();
                    数字资源量其中电子图书.Text = dt.Rows[0]["数字资源量其中电子图书"].ToString();
                    工位数.Text = dt.Rows[0]["工位数"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Info("基本办学条件：" + ex.Message);
            }
            #endregion

            #region 经费收支
            // Section 经费收支, from P_Count2, with its own SysDA instance like every section.
            try {
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count2").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    学校总收入中的学校总收入.Text = dt.Rows[0]["学校总收入中的学校总收入"].ToString();
                    学校经费总收入_折合在校生总数.Text = dt.Rows[0]["学校经费总收入_折合在校生总数"].ToString();
                    学费收入.Text = dt.Rows[0]["学费收入"].ToString();
                    财政经常性补助收入.Text = dt.Rows[0]["财政经常性补助收入"].ToString();
                    中央地方财政专项投入.Text = dt.Rows[0]["中央地方财政专项投入"].ToString();
                    社会捐赠金额.Text = dt.Rows[0]["社会捐赠金额"].ToString();
                    其他收入总额.Text = dt.Rows[0]["其他收入总额"].ToString();
                    // Income ratios come after all income amounts. For example, if column 学费收入比例
                    // were missing, all seven income amounts above would show, while every later
                    // control in this section would stay at its initial text.
                    学费收入比例.Text = dt.Rows[0]["学费收入比例"].ToString();
                    财政经常性补助收入比例.Text = dt.Rows[0]["财政经常性补助收入比例"].ToString();
                    中央地方财政专项投入比例.Text = dt.Rows[0]["中央地方财政专项投入比例"].ToString();
                    社会捐赠金额比例.Text = dt.Rows[0]["社会捐赠金额比例"].ToString();
                    其他收入总额比例.Text = dt.Rows[0]["其他收入总额比例"].ToString();
                    // The expense total and its twelve amounts follow here, then their twelve
                    // ratios. A failure among the amounts leaves every expense ratio unfilled.
                    经费支出中的学校总支出.Text = dt.Rows[0]["经费支出中的学校总支出"].ToString();
                    征地.Text = dt.Rows[0]["征地"].ToString();
                    基础设施建设.Text = dt.Rows[0]["基础设施建设"].ToString();
                    设备采购合计.Text = dt.Rows[0]["设备采购合计"].ToString();
                    教学改革研究项目金额.Text = dt.Rows[0]["教学改革研究项目金额"].ToString();
                    师资建设项目金额.Text = dt.Rows[0]["师资建设项目金额"].ToString();
                    图书购置费.Text = dt.Rows[0]["图书购置费"].ToString();
                    日常教学经费合计.Text = dt.Rows[0]["日常教学经费合计"].ToString();
                    实验实训耗材.Text = dt.Rows[0]["实验实训耗材"].ToString();
                    实习专项.Text = dt.Rows[0]["实习专项"].ToString();
                    聘请兼职教师费用.Text = dt.Rows[0]["聘请兼职教师费用"].ToString();
                    体育维持费.Text = dt.Rows[0]["体育维持费"].ToString();
                    其他.Text = dt.Rows[0]["其他"].ToString();
                    其他支出总额.Text = dt.Rows[0]["其他支出总额"].ToString();
                    征地比例.Text = dt.Rows[0]["征地比例"].ToString();
                    基础设施建设比例.Text = dt.Rows[0]["基础设施建设比例"].ToString();
                    设备采购合计比例.Text = dt.Rows[0]["设备采购合计比例"].ToString();
                    教学改革研究项目金额比例.Text = dt.Rows[0]["教学改革研究项目金额比例"].ToString();
                    师资建设项目金额比例.Text = dt.Rows[0]["师资建设项目金额比例"].ToString();
                    图书购置费比例.Text = dt.Rows[0]["图书购置费比例"].ToString();
                    日常教学经费合计比例.Text = dt.Rows[0]["日常教学经费合计比例"].ToString();
                    实验实训耗材比例.Text = dt.Rows[0]["实验实训耗材比例"].ToString();
                    实习专项比例.Text = dt.Rows[0]["实习专项比例"].ToString();
                    聘请兼职教师费用比例.Text = dt.Rows[0]["聘请兼职教师费用比例"].ToString();
                    体育维持费比例.Text = dt.Rows[0]["体育维持费比例"].ToString();
                    其他比例.Text = dt.Rows[0]["其他比例"].ToString();
                    其他支出总额比例.Text = dt.Rows[0]["其他支出总额比例"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Logged under the 经费收支 prefix. Later sections run regardless of whether this one
                // failed.
                log.Info("经费收支：" + ex.Message);
            }
            #endregion

            #region 办学目标与定位
            // Section 办学目标与定位, from P_Count3.
            try {
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count3").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Columns without a suffix are written into the suffixed controls here: 折合在校生数
                    // goes to 折合在校生数3, and 其他 to 其他3. Changing one of these controls must not
                    // touch the identically named columns read for other sections.
                    折合在校生数3.Text = dt.Rows[0]["折合在校生数"].ToString();
                    全日制高职在校生总数3.Text = dt.Rows[0]["全日制高职在校生总数"].ToString();
                    全日制高职在校生总数比例3.Text = dt.Rows[0]["全日制高职在校生总数比例"].ToString();
                    其他3.Text = dt.Rows[0]["其他"].ToString();
                    其他比例3.Text = dt.Rows[0]["其他比例"].ToString();
                    专业设置总数.Text = dt.Rows[0]["专业设置总数"].ToString();
                    专业生均数.Text = dt.Rows[0]["专业生均数"].ToString();
                    招生专业.Text = dt.Rows[0]["招生专业"].ToString();
                    招生专业比例.Text = dt.Rows[0]["招生专业比例"].ToString();
                    新增专业.Text = dt.Rows[0]["新增专业"].ToString();
                    新增专业比例.Text = dt.Rows[0]["新增专业比例"].ToString();
                    停招专业.Text = dt.Rows[0]["停招专业"].ToString();
                    停招专业比例.Text = dt.Rows[0]["停招专业比例"].ToString();
                    // The admission-shortfall count and ratio come next, and then the two award
                    // counts, which have no ratio.
                    实际录取数小于计划.Text = dt.Rows[0]["实际录取数小于计划"].ToString();
                    实际录取数小于计划比例.Text = dt.Rows[0]["实际录取数小于计划比例"].ToString();
                    学生取得省部级及以上技能大赛获奖数.Text = dt.Rows[0]["学生取得省部级及以上技能大赛获奖数"].ToString();
                    学生取得省部级及以上科技文化作品获奖数.Text = dt.Rows[0]["学生取得省部级及以上科技文化作品获奖数"].ToString();
                    // 撤销专业 and its ratio are assigned last, after the award counts, although they
                    // are declared before them. Any failure earlier in this section leaves these
                    // two unfilled.
                    撤销专业.Text = dt.Rows[0]["撤销专业"].ToString();
                    撤销专业比例.Text = dt.Rows[0]["撤销专业比例"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Info("办学目标与定位：" + ex.Message);
            }
            #endregion

            #region 领导与作用
            // Section 领导与作用, from P_Count4, copying seven columns with no other processing.
            try {
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count4").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    学校领导班子人数.Text = dt.Rows[0]["学校领导班子人数"].ToString();
                    校领导走访实习点平均数.Text = dt.Rows[0]["校领导走访实习点平均数"].ToString();
                    校领导听课的平均数.Text = dt.Rows[0]["校领导听课的平均数"].ToString();
                    校领导参与评教比例.Text = dt.Rows[0]["校领导参与评教比例"].ToString();
                    数字资源总量.Text = dt.Rows[0]["数字资源总量"].ToString();
                    // This control shows the ratio exactly as the procedure returns it; whether it
                    // is a fraction, a percentage or students per counsellor is settled there, not
                    // here.
                    全日制高职在校生总数占专职政治辅导员总数比例.Text = dt.Rows[0]["全日制高职在校生总数占专职政治辅导员总数比例"].ToString();
                    高职生均奖助金额.Text = dt.Rows[0]["高职生均奖助金额"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Info("领导与作用：" + ex.Message);
            }
            #endregion

            #region 师资和队伍
            // Section 师资和队伍. It differs from the single-procedure sections: one view query feeds a
            // Repeater, then P_Count5 fills the many per-group Literals, all inside one try block.
            try
            {
                SysDA da = new SysDA();
                // The view is queried with a fixed SQL string containing no request values.
                // getsqllist returns a DataSet that is bound directly, without being inspected.
                DataSet ds = da.getsqllist("select * from View_行政所属专业名称主要"); //师资和队伍_专业名称
                // A Repeater given a DataSet with no DataMember binds to the first table in it.
                rpzhuyao.DataSource = ds;
                rpzhuyao.DataBind();

                // P_Count5 runs on the same SysDA instance used for the view query, after the
                // Repeater has been bound.
                DataTable dt = da.ExecuteProcReturnDS("P_Count5").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Uncounted staff figures come first, then the 折算 set, then the
                    // double-qualified teacher and senior-title figures. Every later group depends
                    // on these columns existing.
                    未折算总数.Text = dt.Rows[0]["未折算总数"].ToString();
                    未折算校内专任教师总数.Text = dt.Rows[0]["未折算校内专任教师总数"].ToString();
                    未折算校内兼课人员总数.Text = dt.Rows[0]["未折算校内兼课人员总数"].ToString();
                    未折算校外兼职教师总数.Text = dt.Rows[0]["未折算校外兼职教师总数"].ToString();
                    未折算校外兼课教师总数.Text = dt.Rows[0]["未折算校外兼课教师总数"].ToString();
                    未折算校内专任教师比例.Text = dt.Rows[0]["未折算校内专任教师比例"].ToString();
                    未折算校内兼课人员比例.Text = dt.Rows[0]["未折算校内兼课人员比例"].ToString();
                    未折算校外兼职教师比例.Text = dt.Rows[0]["未折算校外兼职教师比例"].ToString();
                    未折算校外兼课教师比例.Text = dt.Rows[0]["未折算校外兼课教师比例"].ToString();

                    折算总数.Text = dt.Rows[0]["折算总数"].ToString();
                    折算校内专任教师总数.Text = dt.Rows[0]["折算校内专任教师总数"].ToString();
                    折算校内兼课人员总数.Text = dt.Rows[0]["折算校内兼课人员总数"].ToString();
                    折算校外兼职教师总数.Text = dt.Rows[0]["折算校外兼职教师总数"].ToString();
                    折算校外兼课教师总数.Text = dt.Rows[0]["折算校外兼课教师总数"].ToString();
                    折算校内专任教师比例.Text = dt.Rows[0]["折算校内专任教师比例"].ToString();
                    折算校内兼课人员比例.Text = dt.Rows[0]["折算校内兼课人员比例"].ToString();
                    折算校外兼职教师比例.Text = dt.Rows[0]["折算校外兼职教师比例"].ToString();
                    折算校外兼课教师比例.Text = dt.Rows[0]["折算校外兼课教师比例"].ToString();
                    双师素质教师数.Text = dt.Rows[0]["双师素质教师数"].ToString();
                    双师素质教师占专任教师的比例.Text = dt.Rows[0]["双师素质教师占专任教师的比例"].ToString();
                    专业教师中双师素质教师数.Text = dt.Rows[0]["专业教师中双师素质教师数"].ToString();
                    专业教师中双师素质教师占专任教师的比例.Text = dt.Rows[0]["专业教师中双师素质教师占专任教师的比例"].ToString();
                    具有高级职务教师占专任教师的比例.Text = dt.Rows[0]["具有高级职务教师占专任教师的比例"].ToString();
                    省级及以上教学名师数.Text = dt.Rows[0]["省级及以上教学名师数"].ToString();

                    // The gender, age and title groups each assign a total and four group columns,
                    // then a total ratio and four group ratios. That gives ten assignments per
                    // group, so a missing column partway through cuts a group in half.
                    lt_性别结构_男合计.Text = dt.Rows[0]["性别结构_男合计"].ToString();
                    lt_611_男总数.Text = dt.Rows[0]["611_男总数"].ToString();
                    lt_621_男总数.Text = dt.Rows[0]["621_男总数"].ToString();
                    lt_631_男总数.Text = dt.Rows[0]["631_男总数"].ToString();
                    lt_641_男总数.Text = dt.Rows[0]["641_男总数"].ToString();

                    lt_性别结构_男比例.Text = dt.Rows[0]["性别结构_男比例"].ToString();
                    lt_611_男比例.Text = dt.Rows[0]["611_男比例"].ToString();
                    lt_621_男比例.Text = dt.Rows[0]["621_男比例"].ToString();
                    lt_631_男比例.Text = dt.Rows[0]["631_男比例"].ToString();
                    lt_641_男比例.Text = dt.Rows[0]["641_男比例"].ToString();

                    lt_性别结构_女合计.Text = dt.Rows[0]["性别结构_女合计"].ToString();
                    lt_611_女总数.Text = dt.Rows[0]["611_女总数"].ToString();
                    lt_621_女总数.Text = dt.Rows[0]["621_女总数"].ToString();
                    lt_631_女总数.Text = dt.Rows[0]["631_女总数"].ToString();
                    lt_641_女总数.Text = dt.Rows[0]["641_女总数"].ToString();

                    lt_性别结构_女比例.Text = dt.Rows[0]["性别结构_女比例"].ToString();
                    lt_611_女比例.Text = dt.Rows[0]["611_女比例"].ToString();
                    lt_621_女比例.Text = dt.Rows[0]["621_女比例"].ToString();
                    lt_631_女比例.Text = dt.Rows[0]["631_女比例"].ToString();
                    lt_641_女比例.Text = dt.Rows[0]["641_女比例"].ToString();

                    // The age-band columns are named by their ranges, such as 35以下 and 36_45, and
                    // lt_36_45 reads column 36_45. An identifier cannot begin with a digit, which
                    // is why every control keeps the lt_ prefix in front of the column name.
                    lt_35以下.Text = dt.Rows[0]["35以下"].ToString();
                    lt_611_35以下总和.Text = dt.Rows[0]["611_35以下总和"].ToString();
                    lt_621_35以下总和.Text = dt.Rows[0]["621_35以下总和"].ToString();
                    lt_631_35以下总和.Text = dt.Rows[0]["631_35以下总和"].ToString();
                    lt_641_35以下总和.Text = dt.Rows[0]["641_35以下总和"].ToString();

                    lt_35以下比例.Text = dt.Rows[0]["35以下比例"].ToString();
                    lt_611_35以下比例.Text = dt.Rows[0]["611_35以下比例"].ToString();
                    lt_621_35以下比例.Text = dt.Rows[0]["621_35以下比例"].ToString();
                    lt_631_35以下比例.Text = dt.Rows[0]["631_35以下比例"].ToString();
                    lt_641_35以下比例.Text = dt.Rows[0]["641_35以下比例"].ToString();

                    lt_36_45.Text = dt.Rows[0]["36_45"].ToString();
                    lt_611_36_45总和.Text = dt.Rows[0]["611_36_45总和"].ToString();
                    lt_621_36_45总和.Text = dt.Rows[0]["621_36_45总和"].ToString();
                    lt_631_36_45总和.Text = dt.Rows[0]["631_36_45总和"].ToString();
                    lt_641_36_45总和.Text = dt.Rows[0]["641_36_45总和"].ToString();

                    lt_36_45比例.Text = dt.Rows[0]["36_45比例"].ToString();
                    lt_611_36_45比例.Text = dt.Rows[0]["611_36_45比例"].ToString();
                    lt_621_36_45比例.Text = dt.Rows[0]["621_36_45比例"].ToString();
                    lt_631_36_45比例.Text = dt.Rows[0]["631_36_45比例"].ToString();
                    lt_641_36_45比例.Text = dt.Rows[0]["641_36_45比例"].ToString();

                    lt_46_60.Text = dt.Rows[0]["46_60"].ToString();
                    lt_611_46_60总和.Text = dt.Rows[0]["611_46_60总和"].ToString();
                    lt_621_46_60总和.Text = dt.Rows[0]["621_46_60总和"].ToString();
                    lt_631_46_60总和.Text = dt.Rows[0]["631_46_60总和"].ToString();
                    lt_641_46_60总和.Text = dt.Rows[0]["641_46_60总和"].ToString();

                    lt_46_60比例.Text = dt.Rows[0]["46_60比例"].ToString();
                    lt_611_46_60比例.Text = dt.Rows[0]["611_46_60比例"].ToString();
                    lt_621_46_60比例.Text = dt.Rows[0]["621_46_60比例"].ToString();
                    lt_631_46_60比例.Text = dt.Rows[0]["631_46_60比例"].ToString();
                    lt_641_46_60比例.Text = dt.Rows[0]["641_46_60比例"].ToString();

                    lt_61以上.Text = dt.Rows[0]["61以上"].ToString();
                    lt_611_61以上总和.Text = dt.Rows[0]["611_61以上总和"].ToString();
                    lt_621_61以上总和.Text = dt.Rows[0]["621_61以上总和"].ToString();
                    lt_631_61以上总和.Text = dt.Rows[0]["631_61以上总和"].ToString();
                    lt_641_61以上总和.Text = dt.Rows[0]["641_61以上总和"].ToString();

                    lt_61以上比例.Text = dt.Rows[0]["61以上比例"].ToString();
                    lt_611_61以上比例.Text = dt.Rows[0]["611_61以上比例"].ToString();
                    lt_621_61以上比例.Text = dt.Rows[0]["621_61以上比例"].ToString();
                    lt_631_61以上比例.Text = dt.Rows[0]["631_61以上比例"].ToString();
                    lt_641_61以上比例.Text = dt.Rows[0]["641_61以上比例"].ToString();

                    // The title totals read columns 高级, 中级总和, 初级总和 and 其他总和, whose names follow no
                    // single pattern. Each string must match P_Count5 exactly.
                    lt_高级.Text = dt.Rows[0]["高级"].ToString();
                    lt_611_高级.Text = dt.Rows[0]["611_高级"].ToString();
                    lt_621_高级.Text = dt.Rows[0]["621_高级"].ToString();
                    lt_631_高级.Text = dt.Rows[0]["631_高级"].ToString();
                    lt_641_高级.Text = dt.Rows[0]["641_高级"].ToString();

                    lt_高级比例.Text = dt.Rows[0]["高级比例"].ToString();
                    lt_611_高级比例.Text = dt.Rows[0]["611_高级比例"].ToString();
                    lt_621_高级比例.Text = dt.Rows[0]["621_高级比例"].ToString();
                    lt_631_高级比例.Text = dt.Rows[0]["631_高级比例"].ToString();
                    lt_641_高级比例.Text = dt.Rows[0]["641_高级比例"].ToString();

                    lt_中级总和.Text = dt.Rows[0]["中级总和"].ToString();
                    lt_611_中级总和.Text = dt.Rows[0]["611_中级总和"].ToString();
                    lt_621_中级总和.Text = dt.Rows[0]["621_中级总和"].ToString();
                    lt_631_中级总和.Text = dt.Rows[0]["631_中级总和"].ToString();
                    lt_641_中级总和.Text = dt.Rows[0]["641_中级总和"].ToString();

                    lt_中级比例.Text = dt.Rows[0]["中级比例"].ToString();
                    lt_611_中级比例.Text = dt.Rows[0]["611_中级比例"].ToString();
                    lt_621_中级比例.Text = dt.Rows[0]["621_中级比例"].ToString();
                    lt_631_中级比例.Text = dt.Rows[0]["631_中级比例"].ToString();
                    lt_641_中级比例.Text = dt.Rows[0]["641_中级比例"].ToString();

                    lt_初级总和.Text = dt.Rows[0]["初级总和"].ToString();
                    lt_611_初级总和.Text = dt.Rows[0]["611_初级总和"].ToString();
                    lt_621_初级总和.Text = dt.Rows[0]["621_初级总和"].ToString();
                    lt_631_初级总和.Text = dt.Rows[0]["631_初级总和"].ToString();
                    lt_641_初级总和.Text = dt.Rows[0]["641_初级总和"].ToString();

                    lt_初级比例.Text = dt.Rows[0]["初级比例"].ToString();
                    lt_611_初级比例.Text = dt.Rows[0]["611_初级比例"].ToString();
                    lt_621_初级比例.Text = dt.Rows[0]["621_初级比例"].ToString();
                    lt_631_初级比例.Text = dt.Rows[0]["631_初级比例"].ToString();
                    lt_641_初级比例.Text = dt.Rows[0]["641_初级比例"].ToString();

                    lt_其他总和.Text = dt.Rows[0]["其他总和"].ToString();
                    lt_611_其他总和.Text = dt.Rows[0]["611_其他总和"].ToString();
                    lt_621_其他总和.Text = dt.Rows[0]["621_其他总和"].ToString();
                    lt_631_其他总和.Text = dt.Rows[0]["631_其他总和"].ToString();
                    lt_641_其他总和.Text = dt.Rows[0]["641_其他总和"].ToString();

                    lt_其他比例.Text = dt.Rows[0]["其他比例"].ToString();
                    lt_611_其他比例.Text = dt.Rows[0]["611_其他比例"].ToString();
                    lt_621_其他比例.Text = dt.Rows[0]["621_其他比例"].ToString();
                    lt_631_其他比例.Text = dt.Rows[0]["631_其他比例"].ToString();
                    lt_641_其他比例.Text = dt.Rows[0]["641_其他比例"].ToString();

                    // The degree and education groups read only the overall, 611 and 621 columns.
                    // Any 631 or 641 variant the procedure might return is not read.
                    lt_博士研究生总数.Text = dt.Rows[0]["博士研究生总数"].ToString();
                    lt_611_博士研究生总数.Text = dt.Rows[0]["611_博士研究生总数"].ToString();
                    lt_621_博士研究生总数.Text = dt.Rows[0]["621_博士研究生总数"].ToString();

                    lt_博士研究生比例.Text = dt.Rows[0]["博士研究生比例"].ToString();
                    lt_611_博士研究生比例.Text = dt.Rows[0]["611_博士研究生比例"].ToString();
                    lt_621_博士研究生比例.Text = dt.Rows[0]["621_博士研究生比例"].ToString();

                    lt_硕士研究生总数.Text = dt.Rows[0]["硕士研究生总数"].ToString();
                    lt_611_硕士研究生总数.Text = dt.Rows[0]["611_硕士研究生总数"].ToString();
                    lt_621_硕士研究生总数.Text = dt.Rows[0]["621_硕士研究生总数"].ToString();

                    lt_硕士研究生比例.Text = dt.Rows[0]["硕士研究生比例"].ToString();
                    lt_611_硕士研究生比例.Text = dt.Rows[0]["611_硕士研究生比例"].ToString();
                    lt_621_硕士研究生比例.Text = dt.Rows[0]["621_硕士研究生比例"].ToString();

                    lt_大学总数.Text = dt.Rows[0]["大学总数"].ToString();
                    lt_611_大学总数.Text = dt.Rows[0]["611_大学总数"].ToString();
                    lt_621_大学总数.Text = dt.Rows[0]["621_大学总数"].ToString();

                    lt_大学比例.Text = dt.Rows[0]["大学比例"].ToString();
                    lt_611_大学比例.Text = dt.Rows[0]["611_大学比例"].ToString();
                    lt_621_大学比例.Text = dt.Rows[0]["621_大学比例"].ToString();

                    lt_专科总数.Text = dt.Rows[0]["专科总数"].ToString();
                    lt_611_专科总数.Text = dt.Rows[0]["611_专科总数"].ToString();
                    lt_621_专科总数.Text = dt.Rows[0]["621_专科总数"].ToString();

                    lt_专科比例.Text = dt.Rows[0]["专科比例"].ToString();
                    lt_611_专科比例.Text = dt.Rows[0]["611_专科比例"].ToString();
                    lt_621_专科比例.Text = dt.Rows[0]["621_专科比例"].ToString();

                    lt_专科以下总数.Text = dt.Rows[0]["专科以下总数"].ToString();
                    lt_611_专科以下总数.Text = dt.Rows[0]["611_专科以下总数"].ToString();
                    lt_621_专科以下总数.Text = dt.Rows[0]["621_专科以下总数"].ToString();

                    lt_专科以下比例.Text = dt.Rows[0]["专科以下比例"].ToString();
                    lt_611_专科以下比例.Text = dt.Rows[0]["611_专科以下比例"].ToString();
                    lt_621_专科以下比例.Text = dt.Rows[0]["621_专科以下比例"].ToString();

                    lt_博士总数.Text = dt.Rows[0]["博士总数"].ToString();
                    lt_611_博士总数.Text = dt.Rows[0]["611_博士总数"].ToString();
                    lt_621_博士总数.Text = dt.Rows[0]["621_博士总数"].ToString();

                    lt_博士比例.Text = dt.Rows[0]["博士比例"].ToString();
                    lt_611_博士比例.Text = dt.Rows[0]["611_博士比例"].ToString();
                    lt_621_博士比例.Text = dt.Rows[0]["621_博士比例"].ToString();

                    lt_硕士总数.Text = dt.Rows[0]["硕士总数"].ToString();
                    lt_611_硕士总数.Text = dt.Rows[0]["611_硕士总数"].ToString();
                    lt_621_硕士总数.Text = dt.Rows[0]["621_硕士总数"].ToString();

                    lt_硕士比例.Text = dt.Rows[0]["硕士比例"].ToString();
                    lt_611_硕士比例.Text = dt.Rows[0]["611_硕士比例"].ToString();
                    lt_621_硕士比例.Text = dt.Rows[0]["621_硕士比例"].ToString();

                    lt_学士总数.Text = dt.Rows[0]["学士总数"].ToString();
                    lt_611_学士总数.Text = dt.Rows[0]["611_学士总数"].ToString();
                    lt_621_学士总数.Text = dt.Rows[0]["621_学士总数"].ToString();

                    lt_学士比例.Text = dt.Rows[0]["学士比例"].ToString();
                    lt_611_学士比例.Text = dt.Rows[0]["611_学士比例"].ToString();
                    lt_621_学士比例.Text = dt.Rows[0]["621_学士比例"].ToString();

                    lt_少数民族比例.Text = dt.Rows[0]["少数民族比例"].ToString();
                    lt_611_少数民族比例.Text = dt.Rows[0]["611_少数民族比例"].ToString();
                    lt_621_少数民族比例.Text = dt.Rows[0]["621_少数民族比例"].ToString();

                    // Minority counts and ratios use the same three-column pattern as the
                    // education groups above.
                    lt_少数民族总数.Text = dt.Rows[0]["少数民族总数"].ToString();
                    lt_611_少数民族总数.Text = dt.Rows[0]["611_少数民族总数"].ToString();
                    lt_621_少数民族总数.Text = dt.Rows[0]["621_少数民族总数"].ToString();

                    lt_少数民族比例.Text = dt.Rows[0]["少数民族比例"].ToString();
                    lt_611_少数民族比例.Text = dt.Rows[0]["611_少数民族比例"].ToString();
                    lt_621_少数民族比例.Text = dt.Rows[0]["621_少数民族比例"].ToString();

                    // Course totals are read for all five columns, while the ratio run after them
                    // reads only the four group columns.
                    lt_课程总数.Text = dt.Rows[0]["课程总数"].ToString();
                    lt_611_课程总数.Text = dt.Rows[0]["611_课程总数"].ToString();
                    lt_621_课程总数.Text = dt.Rows[0]["621_课程总数"].ToString();
                    lt_631_课程总数.Text = dt.Rows[0]["631_课程总数"].ToString();
                    lt_641_课程总数.Text = dt.Rows[0]["641_课程总数"].ToString();

                    lt_611_课程比例.Text = dt.Rows[0]["611_课程比例"].ToString();
                    lt_621_课程比例.Text = dt.Rows[0]["621_课程比例"].ToString();
                    lt_631_课程比例.Text = dt.Rows[0]["631_课程比例"].ToString();
                    lt_641_课程比例.Text = dt.Rows[0]["641_课程比例"].ToString();

                    // Course-type (A, B, C) and course-attribute groups follow the same
                    // ten-assignment layout as the title groups, again entirely from P_Count5.
                    lt_A类总数.Text = dt.Rows[0]["A类总数"].ToString();
                    lt_611_A类总数.Text = dt.Rows[0]["611_A类总数"].ToString();
                    lt_621_A类总数.Text = dt.Rows[0]["621_A类总数"].ToString();
                    lt_631_A类总数.Text = dt.Rows[0]["631_A类总数"].ToString();
                    lt_641_A类总数.Text = dt.Rows[0]["641_A类总数"].ToString();

                    lt_A类比例.Text = dt.Rows[0]["A类比例"].ToString();
                    lt_611_A类比例.Text = dt.Rows[0]["611_A类比例"].ToString();
                    lt_621_A类比例.Text = dt.Rows[0]["621_A类比例"].ToString();
                    lt_631_A类比例.Text = dt.Rows[0]["631_A类比例"].ToString();
                    lt_641_A类比例.Text = dt.Rows[0]["641_A类比例"].ToString();

                    lt_B类总数.Text = dt.Rows[0]["B类总数"].ToString();
                    lt_611_B类总数.Text = dt.Rows[0]["611_B类总数"].ToString();
                    lt_621_B类总数.Text = dt.Rows[0]["621_B类总数"].ToString();
                    lt_631_B类总数.Text = dt.Rows[0]["631_B类总数"].ToString();
                    lt_641_B类总数.Text = dt.Rows[0]["641_B类总数"].ToString();

                    lt_B类比例.Text = dt.Rows[0]["B类比例"].ToString();
                    lt_611_B类比例.Text = dt.Rows[0]["611_B类比例"].ToString();
                    lt_621_B类比例.Text = dt.Rows[0]["621_B类比例"].ToString();
                    lt_631_B类比例.Text = dt.Rows[0]["631_B类比例"].ToString();
                    lt_641_B类比例.Text = dt.Rows[0]["641_B类比例"].ToString();
                    lt_C类总数.Text = dt.Rows[0]["C类总数"].ToString();
                    lt_611_C类总数.Text = dt.Rows[0]["611_C类总数"].ToString();
                    lt_621_C类总数.Text = dt.Rows[0]["621_C类总数"].ToString();
                    lt_631_C类总数.Text = dt.Rows[0]["631_C类总数"].ToString();
                    lt_641_C类总数.Text = dt.Rows[0]["641_C类总数"].ToString();

                    lt_C类比例.Text = dt.Rows[0]["C类比例"].ToString();
                    lt_611_C类比例.Text = dt.Rows[0]["611_C类比例"].ToString();
                    lt_621_C类比例.Text = dt.Rows[0]["621_C类比例"].ToString();
                    lt_631_C类比例.Text = dt.Rows[0]["631_C类比例"].ToString();
                    lt_641_C类比例.Text = dt.Rows[0]["641_C类比例"].ToString();

                    lt_公共课总数.Text = dt.Rows[0]["公共课总数"].ToString();
                    lt_611_公共课总数.Text = dt.Rows[0]["611_公共课总数"].ToString();
                    lt_621_公共课总数.Text = dt.Rows[0]["621_公共课总数"].ToString();
                    lt_631_公共课总数.Text = dt.Rows[0]["631_公共课总数"].ToString();
                    lt_641_公共课总数.Text = dt.Rows[0]["641_公共课总数"].ToString();

                    lt_公共课比例.Text = dt.Rows[0]["公共课比例"].ToString();
                    lt_611_公共课比例.Text = dt.Rows[0]["611_公共课比例"].ToString();
                    lt_621_公共课比例.Text = dt.Rows[0]["621_公共课比例"].ToString();
                    lt_631_公共课比例.Text = dt.Rows[0]["631_公共课比例"].ToString();
                    lt_641_公共课比例.Text = dt.Rows[0]["641_公共课比例"].ToString();

                    lt_专业基础课总数.Text = dt.Rows[0]["专业基础课总数"].ToString();
                    lt_611_专业基础课总数.Text = dt.Rows[0]["611_专业基础课总数"].ToString();
                    lt_621_专业基础课总数.Text = dt.Rows[0]["621_专业基础课总数"].ToString();
                    lt_631_专业基础课总数.Text = dt.Rows[0]["631_专业基础课总数"].ToString();
                    lt_641_专业基础课总数.Text = dt.Rows[0]["641_专业基础课总数"].ToString();

                    lt_专业基础课比例.Text = dt.Rows[0]["专业基础课比例"].ToString();
                    lt_611_专业基础课比例.Text = dt.Rows[0]["611_专业基础课比例"].ToString();
                    lt_621_专业基础课比例.Text = dt.Rows[0]["621_专业基础课比例"].ToString();
                    lt_631_专业基础课比例.Text = dt.Rows[0]["631_专业基础课比例"].ToString();
                    lt_641_专业基础课比例.Text = dt.Rows[0]["641_专业基础课比例"].ToString();

                    lt_专业课总数.Text = dt.Rows[0]["专业课总数"].ToString();
                    lt_611_专业课总数.Text = dt.Rows[0]["611_专业课总数"].ToString();
                    lt_621_专业课总数.Text = dt.Rows[0]["621_专业课总数"].ToString();
                    lt_631_专业课总数.Text = dt.Rows[0]["631_专业课总数"].ToString();
                    lt_641_专业课总数.Text = dt.Rows[0]["641_专业课总数"].ToString();

                    lt_专业课比例.Text = dt.Rows[0]["专业课比例"].ToString();
                    lt_611_专业课比例.Text = dt.Rows[0]["611_专业课比例"].ToString();
                    lt_621_专业课比例.Text = dt.Rows[0]["621_专业课比例"].ToString();
                    lt_631_专业课比例.Text = dt.Rows[0]["631_专业课比例"].ToString();
                    lt_641_专业课比例.Text = dt.Rows[0]["641_专业课比例"].ToString();

                    // The averages close the P_Count5 section. They are reached only if every
                    // column assigned before them exists.
                    lt_611_平均教学工作量.Text = dt.Rows[0]["611_平均教学工作量"].ToString();
                    lt_621_平均教学工作量.Text = dt.Rows[0]["621_平均教学工作量"].ToString();
                    lt_631_平均教学工作量.Text = dt.Rows[0]["631_平均教学工作量"].ToString();
                    lt_641_平均教学工作量.Text = dt.Rows[0]["641_平均教学工作量"].ToString();

                    lt_611_平均周学时.Text = dt.Rows[0]["611_平均周学时"].ToString();
                    lt_621_平均周学时.Text = dt.Rows[0]["621_平均周学时"].ToString();
                    lt_631_平均周学时.Text = dt.Rows[0]["631_平均周学时"].ToString();
                    lt_641_平均周学时.Text = dt.Rows[0]["641_平均周学时"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Entries for this section are logged with the prefix 师资与队伍. The message cannot
                // tell whether the view query or P_Count5 failed, apart from its text.
                log.Info("师资与队伍：" + ex.Message);
            }
            #endregion

            #region 专业与课程建设
            // Section 专业与课程建设. It binds two table queries to Repeaters, then runs P_Count12 for
            // the single values, all inside one try block.
            try {
                SysDA da = new SysDA();

                // Plain SELECT * queries without WHERE or ORDER BY. Row order is whatever the
                // database returns, and every column is available to the item template.
                DataSet ds = da.getsqllist("select * from 课程设置_专业课程类型结构");
                rp_专业课程类型结构.DataSource = ds;
                rp_专业课程类型结构.DataBind();

                ds = da.getsqllist("select * from 课程设置_专业课程属性结构");
                rp_专业课程属性结构.DataSource = ds;
                rp_专业课程属性结构.DataBind();

                // Runs after both Repeaters are bound, so a failing P_Count12 still leaves both
                // tables listed. A failing table query, by contrast, stops this procedure from
                // running at all.
                DataTable dt = da.ExecuteProcReturnDS("P_Count12").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    lt_专业设置总数.Text = dt.Rows[0]["专业设置总数"].ToString();
                    lt_招生专业数.Text = dt.Rows[0]["招生专业数"].ToString();
                    lt_新增专业数.Text = dt.Rows[0]["新增专业数"].ToString();
                    lt_停招专业数.Text = dt.Rows[0]["停招专业数"].ToString();
                    lt_撤销专业数.Text = dt.Rows[0]["撤销专业数"].ToString();
                    lt_重点专业国家级.Text = dt.Rows[0]["重点专业国家级"].ToString();
                    lt_重点专业省级.Text = dt.Rows[0]["重点专业省级"].ToString();
                    lt_重点专业为国家级比例.Text = dt.Rows[0]["重点专业为国家级比例"].ToString();
                    lt_特色专业国家级.Text = dt.Rows[0]["特色专业国家级"].ToString();
                    lt_特色专业省级.Text = dt.Rows[0]["特色专业省级"].ToString();
                    lt_特色专业省级比例.Text = dt.Rows[0]["特色专业省级比例"].ToString();
                    lt_开设课程总数.Text = dt.Rows[0]["开设课程总数"].ToString();
                    lt_开设课程A类课程数.Text = dt.Rows[0]["开设课程A类课程数"].ToString();
                    lt_开设课程B类课程数.Text = dt.Rows[0]["开设课程B类课程数"].ToString();
                    lt_开设课程C类课程数.Text = dt.Rows[0]["开设课程C类课程数"].ToString();
                    lt_课程设置公共课.Text = dt.Rows[0]["课程设置公共课"].ToString();
                    lt_课程设置专业基础课.Text = dt.Rows[0]["课程设置专业基础课"].ToString();
                    lt_课程设置专业课.Text = dt.Rows[0]["课程设置专业课"].ToString();
                    lt_专任教师授课情况课程总数.Text = dt.Rows[0]["专任教师授课情况课程总数"].ToString();
                    lt_专任教师授课情况A类课程数.Text = dt.Rows[0]["专任教师授课情况A类课程数"].ToString();
                    lt_专任教师授课情况B类课程数.Text = dt.Rows[0]["专任教师授课情况B类课程数"].ToString();
                    lt_专任教师授课情况C类课程数.Text = dt.Rows[0]["专任教师授课情况C类课程数"].ToString();
                    lt_专任教师授课情况公共课.Text = dt.Rows[0]["专任教师授课情况公共课"].ToString();
                    lt_专任教师授课情况专业基础课.Text = dt.Rows[0]["专任教师授课情况专业基础课"].ToString();
                    lt_专任教师授课情况专业课.Text = dt.Rows[0]["专任教师授课情况专业课"].ToString();
                    lt_精品课程情况国家级.Text = dt.Rows[0]["精品课程情况国家级"].ToString();
                    lt_精品课程情况省市级.Text = dt.Rows[0]["精品课程情况省市级"].ToString();
                    lt_精品课程情况比例.Text = dt.Rows[0]["精品课程情况比例"].ToString();
                    lt_毕业生获得符合专业面向的职业资格证书率.Text = dt.Rows[0]["毕业生获得符合专业面向的职业资格证书率"].ToString();
                    lt_中级及以上职业资格证书种类数.Text = dt.Rows[0]["中级及以上职业资格证书种类数"].ToString();
                    // These single-value Literals take only row 0 of P_Count12. Any other row the
                    // procedure returns is not shown here; only the Repeaters above list all rows
                    // of their tables.
                    lt_专业课程类型结构专业代码.Text = dt.Rows[0]["专业课程类型结构专业代码"].ToString();
                    lt_专业课程类型结构专业代码专业名称.Text = dt.Rows[0]["专业课程类型结构专业代码专业名称"].ToString();
                    lt_专业课程类型结构专业方向代码.Text = dt.Rows[0]["专业课程类型结构专业方向代码"].ToString();
                    lt_专业课程类型结构专业方向名称.Text = dt.Rows[0]["专业课程类型结构专业方向名称"].ToString();
                    lt_专业课程类型结构总课时数.Text = dt.Rows[0]["专业课程类型结构总课时数"].ToString();
                    lt_专业课程类型结构课时数A类.Text = dt.Rows[0]["专业课程类型结构课时数A类"].ToString();
                    lt_专业课程类型结构课时数A类比例.Text = dt.Rows[0]["专业课程类型结构课时数A类比例"].ToString();
                    lt_专业课程类型结构课时数B类.Text = dt.Rows[0]["专业课程类型结构课时数B类"].ToString();
                    lt_专业课程类型结构课时数B类比例.Text = dt.Rows[0]["专业课程类型结构课时数B类比例"].ToString();
                    lt_专业课程类型结构课时数C类.Text = dt.Rows[0]["专业课程类型结构课时数C类"].ToString();
                    lt_专业课程类型结构课时数C类比例.Text = dt.Rows[0]["专业课程类型结构课时数C类比例"].ToString();
                    lt_专业课程类型结构课证融通课程课时数.Text = dt.Rows[0]["专业课程类型结构课证融通课程课时数"].ToString();
                    lt_专业课程类型结构课证融通课程比例.Text = dt.Rows[0]["专业课程类型结构课证融通课程比例"].ToString();
                    lt_专业课程属性结构专业代码.Text = dt.Rows[0]["专业课程属性结构专业代码"].ToString();
                    lt_专业课程属性结构专业名称.Text = dt.Rows[0]["专业课程属性结构专业名称"].ToString();
                    lt_专业课程属性结构专业方向代码.Text = dt.Rows[0]["专业课程属性结构专业方向代码"].ToString();
                    lt_专业课程属性结构专业方向名称.Text = dt.Rows[0]["专业课程属性结构专业方向名称"].ToString();
                    lt_专业课程属性结构总课时数.Text = dt.Rows[0]["专业课程属性结构总课时数"].ToString();
                    lt_专业课程属性结构公共课课时数.Text = dt.Rows[0]["专业课程属性结构公共课课时数"].ToString();
                    lt_专业课程属性结构公共课课时数比例.Text = dt.Rows[0]["专业课程属性结构公共课课时数比例"].ToString();
                    lt_专业课程属性结构专业基础课课时数.Text = dt.Rows[0]["专业课程属性结构专业基础课课时数"].ToString();
                    lt_专业课程属性结构专业基础课比例.Text = dt.Rows[0]["专业课程属性结构专业基础课比例"].ToString();
                    lt_专业课程属性结构专业课课时数.Text = dt.Rows[0]["专业课程属性结构专业课课时数"].ToString();
                    lt_专业课程属性结构专业课比例.Text = dt.Rows[0]["专业课程属性结构专业课比例"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Info("专业与课程建设：" + ex.Message);
            }
            #endregion

            #region 校企合作
            // Section 校企合作, from P_Count7.
            try {
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count7").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    有合作企业的专业数占专业设置总数比例.Text = dt.Rows[0]["有合作企业的专业数占专业设置总数比例"].ToString();
                    合作企业订单培养人数占全日制高职在校生人数比例.Text = dt.Rows[0]["合作企业订单培养人数占全日制高职在校生人数比例"].ToString();
                    企业录用顶岗实习毕业生比例.Text = dt.Rows[0]["企业录用顶岗实习毕业生比例"].ToString();
                    专业拥有校企合作共同开发教材数.Text = dt.Rows[0]["专业拥有校企合作共同开发教材数"].ToString();
                    学校为企业技术服务年收入.Text = dt.Rows[0]["学校为企业技术服务年收入"].ToString();
                    学校为合作企业年培训员工.Text = dt.Rows[0]["学校为合作企业年培训员工"].ToString();
                    // Assigned last, although it is declared fourth. A missing column above leaves
                    // this ratio unfilled.
                    校企合作共同开发课程门数占开设课程总门数比例.Text = dt.Rows[0]["校企合作共同开发课程门数占开设课程总门数比例"].ToString();

                }
            }
            catch (Exception ex)
            {
                log.Info("校企合作：" + ex.Message);
            }
            #endregion

            #region 教学管理
            // Section 教学管理, from P_Count8, assigned in its own order, which differs from the field
            // declarations.
            try {
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count8").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    具有本科及以上学历的专职教学管理人数占专职教学管理人员总数比例.Text = dt.Rows[0]["具有本科及以上学历的专职教学管理人数占专职教学管理人员总数比例"].ToString();
                    专职督导人员平均周工作时间.Text = dt.Rows[0]["专职督导人员平均周工作时间"].ToString();
                    社会参与评教比例.Text = dt.Rows[0]["社会参与评教比例"].ToString();
                    同行参与评教比例.Text = dt.Rows[0]["同行参与评教比例"].ToString();
                    学生参与评教比例.Text = dt.Rows[0]["学生参与评教比例"].ToString();
                    评教客体覆盖面.Text = dt.Rows[0]["评教客体覆盖面"].ToString();
                    已制定的文件总数.Text = dt.Rows[0]["已制定的文件总数"].ToString();

                }
            }
            catch (Exception ex)
            {
                log.Info("教学管理：" + ex.Message);
            }
            #endregion

            #region 社会评价
            // Section 社会评价, from P_Count10. Page_Load assigns its controls in the same order as
            // their declarations, so the declaration list shows which ones a missing column would
            // leave unfilled.
            try{
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count10").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // The planned-admission count is followed by actual admissions and
                    // registrations, each as a count and a ratio, all computed by the procedure.
                    lt_计划招生数.Text = dt.Rows[0]["计划招生数"].ToString();
                    lt_实际录取数人数.Text = dt.Rows[0]["实际录取数人数"].ToString();
                    lt_实际录取数比例.Text = dt.Rows[0]["实际录取数比例"].ToString();
                    lt_实际报到数人数.Text = dt.Rows[0]["实际报到数人数"].ToString();
                    lt_实际报到数比例.Text = dt.Rows[0]["实际报到数比例"].ToString();
                    lt_毕业生数.Text = dt.Rows[0]["毕业生数"].ToString();
                    lt_就业人数.Text = dt.Rows[0]["就业人数"].ToString();
                    lt_就业比例.Text = dt.Rows[0]["就业比例"].ToString();
                    // Each admission route contributes a graduates, employed and ratio triple.
                    // Routes are separate columns, so adding a route means adding three columns to
                    // the procedure and three controls here.
                    lt_普通高中生毕业生数.Text = dt.Rows[0]["普通高中生毕业生数"].ToString();
                    lt_普通高中生就业数.Text = dt.Rows[0]["普通高中生就业数"].ToString();
                    lt_普通高中生比例.Text = dt.Rows[0]["普通高中生比例"].ToString();
                    lt_三校生毕业生数.Text = dt.Rows[0]["三校生毕业生数"].ToString();
                    lt_三校生就业数.Text = dt.Rows[0]["三校生就业数"].ToString();
                    lt_三校生比例.Text = dt.Rows[0]["三校生比例"].ToString();
                    lt_3加2毕业生数.Text = dt.Rows[0]["3加2毕业生数"].ToString();
                    lt_3加2就业数.Text = dt.Rows[0]["3加2就业数"].ToString();
                    lt_3加2比例.Text = dt.Rows[0]["3加2比例"].ToString();
                    lt_五年制高职毕业生数.Text = dt.Rows[0]["五年制高职毕业生数"].ToString();
                    lt_五年制高职就业数.Text = dt.Rows[0]["五年制高职就业数"].ToString();
                    lt_五年制高职比例.Text = dt.Rows[0]["五年制高职比例"].ToString();
                    lt_基于高考的知识加技能招生毕业生数.Text = dt.Rows[0]["基于高考的知识加技能招生毕业生数"].ToString();
                    lt_基于高考的知识加技能招生就业数.Text = dt.Rows[0]["基于高考的知识加技能招生就业数"].ToString();
                    lt_基于高考的知识加技能招生比例.Text = dt.Rows[0]["基于高考的知识加技能招生比例"].ToString();
                    lt_基于高考直接招生毕业生数.Text = dt.Rows[0]["基于高考直接招生毕业生数"].ToString();
                    lt_基于高考直接招生就业数.Text = dt.Rows[0]["基于高考直接招生就业数"].ToString();
                    lt_基于高考直接招生比例.Text = dt.Rows[0]["基于高考直接招生比例"].ToString();
                    lt_对口招生毕业生数.Text = dt.Rows[0]["对口招生毕业生数"].ToString();
                    lt_对口招生就业数.Text = dt.Rows[0]["对口招生就业数"].ToString();
                    lt_对口招生比例.Text = dt.Rows[0]["对口招生比例"].ToString();
                    lt_单独考试招生毕业生数.Text = dt.Rows[0]["单独考试招生毕业生数"].ToString();
                    lt_单独考试招生就业数.Text = dt.Rows[0]["单独考试招生就业数"].ToString();
                    lt_单独考试招生比例.Text = dt.Rows[0]["单独考试招生比例"].ToString();
                    lt_综合评价招生毕业生数.Text = dt.Rows[0]["综合评价招生毕业生数"].ToString();
                    lt_综合评价招生就业数.Text = dt.Rows[0]["综合评价招生就业数"].ToString();
                    lt_综合评价招生比例.Text = dt.Rows[0]["综合评价招生比例"].ToString();
                    lt_中高职贯通的招生毕业生数.Text = dt.Rows[0]["中高职贯通的招生毕业生数"].ToString();
                    lt_中高职贯通的招生就业数.Text = dt.Rows[0]["中高职贯通的招生就业数"].ToString();
                    lt_中高职贯通的招生比例.Text = dt.Rows[0]["中高职贯通的招生比例"].ToString();
                    lt_技能拔尖人才免试招生毕业生数.Text = dt.Rows[0]["技能拔尖人才免试招生毕业生数"].ToString();
                    lt_技能拔尖人才免试招生就业数.Text = dt.Rows[0]["技能拔尖人才免试招生就业数"].ToString();
                    lt_技能拔尖人才免试招生比例.Text = dt.Rows[0]["技能拔尖人才免试招生比例"].ToString();
                    lt_其他毕业生数.Text = dt.Rows[0]["其他毕业生数"].ToString();
                    lt_其他就业数.Text = dt.Rows[0]["其他就业数"].ToString();
                    lt_762其他比例.Text = dt.Rows[0]["762其他比例"].ToString();
                    lt_上届毕业生情况.Text = dt.Rows[0]["上届毕业生情况"].ToString();
                    // The column name starts with the text 12月31日, and the control name copies it
                    // after lt_.
                    lt_12月31日就业人数.Text = dt.Rows[0]["12月31日就业人数"].ToString();
                    lt_12月31日就业比例.Text = dt.Rows[0]["12月31日就业比例"].ToString();
                    lt_用人单位满意度情况人数.Text = dt.Rows[0]["用人单位满意度情况人数"].ToString();
                    lt_用人单位满意度情况比例.Text = dt.Rows[0]["用人单位满意度情况比例"].ToString();
                    lt_一般满意人数.Text = dt.Rows[0]["一般满意人数"].ToString();
                    lt_一般满意比例.Text = dt.Rows[0]["一般满意比例"].ToString();
                    lt_不满意人数.Text = dt.Rows[0]["不满意人数"].ToString();
                    lt_不满意比例.Text = dt.Rows[0]["不满意比例"].ToString();
                    lt_学生报考本校原因人数.Text = dt.Rows[0]["学生报考本校原因人数"].ToString();
                    lt_学生报考本校原因比例.Text = dt.Rows[0]["学生报考本校原因比例"].ToString();
                    lt_专业爱好人数.Text = dt.Rows[0]["专业爱好人数"].ToString();
                    lt_专业爱好比例.Text = dt.Rows[0]["专业爱好比例"].ToString();
                    lt_就业优势人数.Text = dt.Rows[0]["就业优势人数"].ToString();
                    lt_就业优势比例.Text = dt.Rows[0]["就业优势比例"].ToString();
                    lt_技能培养人数.Text = dt.Rows[0]["技能培养人数"].ToString();
                    lt_技能培养比例.Text = dt.Rows[0]["技能培养比例"].ToString();
                    lt_地理位置人数.Text = dt.Rows[0]["地理位置人数"].ToString();
                    lt_地理位置比例.Text = dt.Rows[0]["地理位置比例"].ToString();
                    lt_他人推荐人数.Text = dt.Rows[0]["他人推荐人数"].ToString();
                    lt_他人推荐比例.Text = dt.Rows[0]["他人推荐比例"].ToString();
                    lt_763其他人数.Text = dt.Rows[0]["763其他人数"].ToString();
                    lt_763其他比例.Text = dt.Rows[0]["763其他比例"].ToString();
                    // The veterans block reads enrolment, current-student and training totals,
                    // each followed by two subgroup counts with no ratio.
                    lt_学校当年招生总数.Text = dt.Rows[0]["学校当年招生总数"].ToString();
                    lt_当年复转军人招生数.Text = dt.Rows[0]["当年复转军人招生数"].ToString();
                    lt_当年退役士兵招生数.Text = dt.Rows[0]["当年退役士兵招生数"].ToString();
                    lt_学校当年在校生总数.Text = dt.Rows[0]["学校当年在校生总数"].ToString();
                    lt_在校生中的复转军人数.Text = dt.Rows[0]["在校生中的复转军人数"].ToString();
                    lt_在校生中的退役士兵数.Text = dt.Rows[0]["在校生中的退役士兵数"].ToString();
                    lt_学校当年社会培训总数.Text = dt.Rows[0]["学校当年社会培训总数"].ToString();
                    lt_社会培训中的复转军人.Text = dt.Rows[0]["社会培训中的复转军人"].ToString();
                    lt_社会培训中的退役士兵.Text = dt.Rows[0]["社会培训中的退役士兵"].ToString();
                    // The origin block pairs each student count with its ratio, except the
                    // international and overseas counts, which have none.
                    lt_在校学生的地区户口所在地及民族等情况在校生总数.Text = dt.Rows[0]["在校学生的地区户口所在地及民族等情况在校生总数"].ToString();
                    lt_在校学生的地区户口所在地及民族等情况外省学生数.Text = dt.Rows[0]["在校学生的地区户口所在地及民族等情况外省学生数"].ToString();
                    lt_在校学生的地区户口所在地及民族等情况比例.Text = dt.Rows[0]["在校学生的地区户口所在地及民族等情况比例"].ToString();
                    lt_西部地区学生数.Text = dt.Rows[0]["西部地区学生数"].ToString();
                    lt_西部地区学生数比例.Text = dt.Rows[0]["西部地区学生数比例"].ToString();
                    lt_常住户口所在地为农村的学生数.Text = dt.Rows[0]["常住户口所在地为农村的学生数"].ToString();
                    lt_常住户口所在地为农村的学生数比例.Text = dt.Rows[0]["常住户口所在地为农村的学生数比例"].ToString();
                    lt_贫困地区学生数.Text = dt.Rows[0]["贫困地区学生数"].ToString();
                    lt_贫困地区学生数比例.Text = dt.Rows[0]["贫困地区学生数比例"].ToString();
                    lt_少数民族学生数.Text = dt.Rows[0]["少数民族学生数"].ToString();
                    lt_少数民族学生数比例.Text = dt.Rows[0]["少数民族学生数比例"].ToString();
                    lt_国际学生数.Text = dt.Rows[0]["国际学生数"].ToString();
                    lt_境外学生数.Text = dt.Rows[0]["境外学生数"].ToString();
                    lt_学校职业技能鉴定站为社会鉴定总数.Text = dt.Rows[0]["学校职业技能鉴定站为社会鉴定总数"].ToString();
                    lt_学校获得社会捐赠的总数.Text = dt.Rows[0]["学校获得社会捐赠的总数"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Info("社会评价：" + ex.Message);
            }
            #endregion

            #region 适应社会需求能力
            // Section 适应社会需求能力, from P_Count11. It is the last section and runs even if every
            // earlier one failed.
            try {
                SysDA da = new SysDA();
                DataTable dt = da.ExecuteProcReturnDS("P_Count11").Tables[0];
                if (dt.Rows.Count > 0)
                {
                    lt_年生均财政拨款水平.Text = dt.Rows[0]["年生均财政拨款水平"].ToString();
                    lt_生均教学仪器设备值.Text = dt.Rows[0]["生均教学仪器设备值"].ToString();
                    lt_生均教学及辅助行政办公用房面积.Text = dt.Rows[0]["生均教学及辅助行政办公用房面积"].ToString();
                    lt_每百名学生拥有教学用终端.Text = dt.Rows[0]["每百名学生拥有教学用终端"].ToString();
                    lt_生均校内实践教学工位数.Text = dt.Rows[0]["生均校内实践教学工位数"].ToString();
                    // The three 公式 columns are shown as text in the same pass as the neighbouring
                    // per-student figures.
                    lt_公式一.Text = dt.Rows[0]["公式一"].ToString();
                    lt_公式二.Text = dt.Rows[0]["公式二"].ToString();
                    lt_公式三.Text = dt.Rows[0]["公式三"].ToString();
                    lt_双师型教师比例.Text = dt.Rows[0]["双师型教师比例"].ToString();
                    lt_A类课程.Text = dt.Rows[0]["A类课程"].ToString();
                    lt_B类课程.Text = dt.Rows[0]["B类课程"].ToString();
                    lt_C类课程.Text = dt.Rows[0]["C类课程"].ToString();
                    lt_总课程数.Text = dt.Rows[0]["总课程数"].ToString();
                    lt_企业订单学生所占比例.Text = dt.Rows[0]["企业订单学生所占比例"].ToString();
                    lt_年支付企业兼职教师课酬.Text = dt.Rows[0]["年支付企业兼职教师课酬"].ToString();
                    lt_企业提供的校内实践教学设备值.Text = dt.Rows[0]["企业提供的校内实践教学设备值"].ToString();
                    lt_专业总数.Text = dt.Rows[0]["专业总数"].ToString();
                    lt_学生人数.Text = dt.Rows[0]["学生人数"].ToString();
                    lt_直接就业率.Text = dt.Rows[0]["直接就业率"].ToString();
                    lt_政府购买服务到款额.Text = dt.Rows[0]["政府购买服务到款额"].ToString();
                    lt_技术服务到款额.Text = dt.Rows[0]["技术服务到款额"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Logged under the 适应社会需求能力 prefix. After this, Page_Load returns and the page
                // renders whatever each section managed to fill.
                log.Info("适应社会需求能力：" + ex.Message);
            }
            #endregion
        }
    }

    /// <summary>
    /// Runs on the postback from goBackBtn. Page_Load has loaded nothing on this request, and the
    /// redirect means the page is never rendered with those empty controls.
    /// </summary>
    protected void goBackBtn_Click(object sender, EventArgs e)
    {
        // Appends pageIndex and year as they arrive in this request. A missing value concatenates
        // as empty, giving for example "Data_Search.aspx?pageIndex=&year=". Response.Redirect with
        // only a URL ends the response, so no code after it runs.
        Response.Redirect("Data_Search.aspx?pageIndex=" + Request.Params["pageIndex"]+"&year="+Request.Params["year"]);
    }
}
