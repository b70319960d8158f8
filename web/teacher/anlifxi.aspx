<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_anlifxi" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>案例分析</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="anlifxi.aspx?anli=1">学校概况</a> <a href="anlifxi.aspx?anli=2">基本办学条件</a> <a href="anlifxi.aspx?anli=3">经费收支</a> <a href="anlifxi.aspx?anli=4">办学目标与定位</a> <a href="anlifxi.aspx?anli=5">领导与作用</a> <a href="anlifxi.aspx?anli=6">师资和队伍</a> <a href="anlifxi.aspx?anli=7">校企合作</a> <a href="anlifxi.aspx?anli=8">教学管理</a> <a href="anlifxi.aspx?anli=9">专业与课程建设</a> <a href="anlifxi.aspx?anli=10">社会评价</a> <a href="anlifxi.aspx?anli=11">适应社会需求能力</a></p>
        <!-- 各部分先隐藏, 页面按 anli 显示其一 -->
        <div id="div1" runat="server" style="display:none">
            <h3>学校概况</h3>
            <table border="1">
                <tr><td>机构设置数</td><td><asp:Label ID="机构设置数" runat="server" /></td></tr>
                <tr><td>教职工总人数</td><td><asp:Label ID="教职工总人数" runat="server" /></td></tr>
                <tr><td>教职工专任教师人数</td><td><asp:Label ID="教职工专任教师人数" runat="server" /></td></tr>
                <tr><td>教职工专任教师比例</td><td><asp:Label ID="教职工专任教师比例" runat="server" /></td></tr>
                <tr><td>教职工其他人数</td><td><asp:Label ID="教职工其他人数" runat="server" /></td></tr>
                <tr><td>教职工其他比例</td><td><asp:Label ID="教职工其他比例" runat="server" /></td></tr>
                <tr><td>折合在校生数</td><td><asp:Label ID="折合在校生数" runat="server" /></td></tr>
                <tr><td>全日制在校生数</td><td><asp:Label ID="全日制在校生数" runat="server" /></td></tr>
                <tr><td>全日制高职在校生数</td><td><asp:Label ID="全日制高职在校生数" runat="server" /></td></tr>
                <tr><td>学生情况其中高中起点人数</td><td><asp:Label ID="学生情况其中高中起点人数" runat="server" /></td></tr>
                <tr><td>学生情况其中高中起点比例</td><td><asp:Label ID="学生情况其中高中起点比例" runat="server" /></td></tr>
                <tr><td>学生情况其中中职起点人数</td><td><asp:Label ID="学生情况其中中职起点人数" runat="server" /></td></tr>
                <tr><td>学生情况其中中职起点比例</td><td><asp:Label ID="学生情况其中中职起点比例" runat="server" /></td></tr>
                <tr><td>学生情况其中其他人数</td><td><asp:Label ID="学生情况其中其他人数" runat="server" /></td></tr>
                <tr><td>学生情况其中其他起点比例</td><td><asp:Label ID="学生情况其中其他起点比例" runat="server" /></td></tr>
                <tr><td>第一轮评估时间</td><td><asp:Literal ID="第一轮评估时间" runat="server" /></td></tr>
                <tr><td>第一轮评估结论</td><td><asp:Literal ID="第一轮评估结论" runat="server" /></td></tr>
                <tr><td>第二轮评估时间</td><td><asp:Literal ID="第二轮评估时间" runat="server" /></td></tr>
                <tr><td>第二轮评估结论</td><td><asp:Literal ID="第二轮评估结论" runat="server" /></td></tr>
                <tr><td>未接受评估</td><td><asp:Literal ID="未接受评估" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div2" runat="server" style="display:none">
            <h3>基本办学条件</h3>
            <table border="1">
                <tr><td>生师比160</td><td><asp:Label ID="生师比160" runat="server" /></td></tr>
                <tr><td>生师比2</td><td><asp:Label ID="生师比2" runat="server" /></td></tr>
                <tr><td>具有研究生学位教师占专任教师的比例</td><td><asp:Label ID="具有研究生学位教师占专任教师的比例" runat="server" /></td></tr>
                <tr><td>生均教学行政用房</td><td><asp:Label ID="生均教学行政用房" runat="server" /></td></tr>
                <tr><td>生均教学科研仪器设备值</td><td><asp:Label ID="生均教学科研仪器设备值" runat="server" /></td></tr>
                <tr><td>生均图书</td><td><asp:Label ID="生均图书" runat="server" /></td></tr>
                <tr><td>百名学生配教学用计算机台数</td><td><asp:Label ID="百名学生配教学用计算机台数" runat="server" /></td></tr>
                <tr><td>网络多媒体教室数</td><td><asp:Label ID="网络多媒体教室数" runat="server" /></td></tr>
                <tr><td>新增教学科研仪器设备所占比例</td><td><asp:Label ID="新增教学科研仪器设备所占比例" runat="server" /></td></tr>
                <tr><td>生均年进书量</td><td><asp:Label ID="生均年进书量" runat="server" /></td></tr>
                <tr><td>生均占地面积</td><td><asp:Label ID="生均占地面积" runat="server" /></td></tr>
                <tr><td>生均宿舍面积</td><td><asp:Label ID="生均宿舍面积" runat="server" /></td></tr>
                <tr><td>计算机数合计</td><td><asp:Literal ID="计算机数合计" runat="server" /></td></tr>
                <tr><td>其中公共机房</td><td><asp:Literal ID="其中公共机房" runat="server" /></td></tr>
                <tr><td>其中专业机房</td><td><asp:Literal ID="其中专业机房" runat="server" /></td></tr>
                <tr><td>其中教学用计算机合计</td><td><asp:Literal ID="其中教学用计算机合计" runat="server" /></td></tr>
                <tr><td>其中_教学用计算机</td><td><asp:Literal ID="其中_教学用计算机" runat="server" /></td></tr>
                <tr><td>总建筑面积</td><td><asp:Literal ID="总建筑面积" runat="server" /></td></tr>
                <tr><td>其中学校产权校舍建筑面积合计</td><td><asp:Literal ID="其中学校产权校舍建筑面积合计" runat="server" /></td></tr>
                <tr><td>其中非学校产权建筑面积</td><td><asp:Literal ID="其中非学校产权建筑面积" runat="server" /></td></tr>
                <tr><td>教学行政用房</td><td><asp:Literal ID="教学行政用房" runat="server" /></td></tr>
                <tr><td>其中普通教室</td><td><asp:Literal ID="其中普通教室" runat="server" /></td></tr>
                <tr><td>比例1</td><td><asp:Literal ID="比例1" runat="server" /></td></tr>
                <tr><td>其中图书馆</td><td><asp:Literal ID="其中图书馆" runat="server" /></td></tr>
                <tr><td>比例2</td><td><asp:Literal ID="比例2" runat="server" /></td></tr>
                <tr><td>其中实践场所</td><td><asp:Literal ID="其中实践场所" runat="server" /></td></tr>
                <tr><td>比例3</td><td><asp:Literal ID="比例3" runat="server" /></td></tr>
                <tr><td>专用科研用房</td><td><asp:Literal ID="专用科研用房" runat="server" /></td></tr>
                <tr><td>比例4</td><td><asp:Literal ID="比例4" runat="server" /></td></tr>
                <tr><td>其中体育馆</td><td><asp:Literal ID="其中体育馆" runat="server" /></td></tr>
                <tr><td>比例5</td><td><asp:Literal ID="比例5" runat="server" /></td></tr>
                <tr><td>会堂</td><td><asp:Literal ID="会堂" runat="server" /></td></tr>
                <tr><td>比例6</td><td><asp:Literal ID="比例6" runat="server" /></td></tr>
                <tr><td>数字资源量</td><td><asp:Literal ID="数字资源量" runat="server" /></td></tr>
                <tr><td>数字资源量其中电子图书</td><td><asp:Literal ID="数字资源量其中电子图书" runat="server" /></td></tr>
                <tr><td>工位数</td><td><asp:Literal ID="工位数" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div3" runat="server" style="display:none">
            <h3>经费收支</h3>
            <table border="1">
                <tr><td>学校总收入中的学校总收入</td><td><asp:Literal ID="学校总收入中的学校总收入" runat="server" /></td></tr>
                <tr><td>学校经费总收入_折合在校生总数</td><td><asp:Literal ID="学校经费总收入_折合在校生总数" runat="server" /></td></tr>
                <tr><td>学费收入</td><td><asp:Literal ID="学费收入" runat="server" /></td></tr>
                <tr><td>学费收入比例</td><td><asp:Literal ID="学费收入比例" runat="server" /></td></tr>
                <tr><td>财政经常性补助收入</td><td><asp:Literal ID="财政经常性补助收入" runat="server" /></td></tr>
                <tr><td>财政经常性补助收入比例</td><td><asp:Literal ID="财政经常性补助收入比例" runat="server" /></td></tr>
                <tr><td>中央地方财政专项投入</td><td><asp:Literal ID="中央地方财政专项投入" runat="server" /></td></tr>
                <tr><td>中央地方财政专项投入比例</td><td><asp:Literal ID="中央地方财政专项投入比例" runat="server" /></td></tr>
                <tr><td>社会捐赠金额</td><td><asp:Literal ID="社会捐赠金额" runat="server" /></td></tr>
                <tr><td>社会捐赠金额比例</td><td><asp:Literal ID="社会捐赠金额比例" runat="server" /></td></tr>
                <tr><td>其他收入总额</td><td><asp:Literal ID="其他收入总额" runat="server" /></td></tr>
                <tr><td>其他收入总额比例</td><td><asp:Literal ID="其他收入总额比例" runat="server" /></td></tr>
                <tr><td>经费支出中的学校总支出</td><td><asp:Literal ID="经费支出中的学校总支出" runat="server" /></td></tr>
                <tr><td>征地</td><td><asp:Literal ID="征地" runat="server" /></td></tr>
                <tr><td>征地比例</td><td><asp:Literal ID="征地比例" runat="server" /></td></tr>
                <tr><td>基础设施建设</td><td><asp:Literal ID="基础设施建设" runat="server" /></td></tr>
                <tr><td>基础设施建设比例</td><td><asp:Literal ID="基础设施建设比例" runat="server" /></td></tr>
                <tr><td>设备采购合计</td><td><asp:Literal ID="设备采购合计" runat="server" /></td></tr>
                <tr><td>设备采购合计比例</td><td><asp:Literal ID="设备采购合计比例" runat="server" /></td></tr>
                <tr><td>教学改革研究项目金额</td><td><asp:Literal ID="教学改革研究项目金额" runat="server" /></td></tr>
                <tr><td>教学改革研究项目金额比例</td><td><asp:Literal ID="教学改革研究项目金额比例" runat="server" /></td></tr>
                <tr><td>师资建设项目金额</td><td><asp:Literal ID="师资建设项目金额" runat="server" /></td></tr>
                <tr><td>师资建设项目金额比例</td><td><asp:Literal ID="师资建设项目金额比例" runat="server" /></td></tr>
                <tr><td>图书购置费</td><td><asp:Literal ID="图书购置费" runat="server" /></td></tr>
                <tr><td>图书购置费比例</td><td><asp:Literal ID="图书购置费比例" runat="server" /></td></tr>
                <tr><td>日常教学经费合计</td><td><asp:Literal ID="日常教学经费合计" runat="server" /></td></tr>
                <tr><td>日常教学经费合计比例</td><td><asp:Literal ID="日常教学经费合计比例" runat="server" /></td></tr>
                <tr><td>实验实训耗材</td><td><asp:Literal ID="实验实训耗材" runat="server" /></td></tr>
                <tr><td>实验实训耗材比例</td><td><asp:Literal ID="实验实训耗材比例" runat="server" /></td></tr>
                <tr><td>实习专项</td><td><asp:Literal ID="实习专项" runat="server" /></td></tr>
                <tr><td>实习专项比例</td><td><asp:Literal ID="实习专项比例" runat="server" /></td></tr>
                <tr><td>聘请兼职教师费用</td><td><asp:Literal ID="聘请兼职教师费用" runat="server" /></td></tr>
                <tr><td>聘请兼职教师费用比例</td><td><asp:Literal ID="聘请兼职教师费用比例" runat="server" /></td></tr>
                <tr><td>体育维持费</td><td><asp:Literal ID="体育维持费" runat="server" /></td></tr>
                <tr><td>体育维持费比例</td><td><asp:Literal ID="体育维持费比例" runat="server" /></td></tr>
                <tr><td>其他</td><td><asp:Literal ID="其他" runat="server" /></td></tr>
                <tr><td>其他比例</td><td><asp:Literal ID="其他比例" runat="server" /></td></tr>
                <tr><td>其他支出总额</td><td><asp:Literal ID="其他支出总额" runat="server" /></td></tr>
                <tr><td>其他支出总额比例</td><td><asp:Literal ID="其他支出总额比例" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div4" runat="server" style="display:none">
            <h3>办学目标与定位</h3>
            <table border="1">
                <tr><td>折合在校生数3</td><td><asp:Literal ID="折合在校生数3" runat="server" /></td></tr>
                <tr><td>全日制高职在校生总数3</td><td><asp:Literal ID="全日制高职在校生总数3" runat="server" /></td></tr>
                <tr><td>全日制高职在校生总数比例3</td><td><asp:Literal ID="全日制高职在校生总数比例3" runat="server" /></td></tr>
                <tr><td>其他3</td><td><asp:Literal ID="其他3" runat="server" /></td></tr>
                <tr><td>其他比例3</td><td><asp:Literal ID="其他比例3" runat="server" /></td></tr>
                <tr><td>专业设置总数</td><td><asp:Literal ID="专业设置总数" runat="server" /></td></tr>
                <tr><td>专业生均数</td><td><asp:Literal ID="专业生均数" runat="server" /></td></tr>
                <tr><td>招生专业</td><td><asp:Literal ID="招生专业" runat="server" /></td></tr>
                <tr><td>招生专业比例</td><td><asp:Literal ID="招生专业比例" runat="server" /></td></tr>
                <tr><td>新增专业</td><td><asp:Literal ID="新增专业" runat="server" /></td></tr>
                <tr><td>新增专业比例</td><td><asp:Literal ID="新增专业比例" runat="server" /></td></tr>
                <tr><td>停招专业</td><td><asp:Literal ID="停招专业" runat="server" /></td></tr>
                <tr><td>停招专业比例</td><td><asp:Literal ID="停招专业比例" runat="server" /></td></tr>
                <tr><td>撤销专业</td><td><asp:Literal ID="撤销专业" runat="server" /></td></tr>
                <tr><td>撤销专业比例</td><td><asp:Literal ID="撤销专业比例" runat="server" /></td></tr>
                <tr><td>实际录取数小于计划</td><td><asp:Literal ID="实际录取数小于计划" runat="server" /></td></tr>
                <tr><td>实际录取数小于计划比例</td><td><asp:Literal ID="实际录取数小于计划比例" runat="server" /></td></tr>
                <tr><td>学生取得省部级及以上技能大赛获奖数</td><td><asp:Literal ID="学生取得省部级及以上技能大赛获奖数" runat="server" /></td></tr>
                <tr><td>学生取得省部级及以上科技文化作品获奖数</td><td><asp:Literal ID="学生取得省部级及以上科技文化作品获奖数" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div5" runat="server" style="display:none">
            <h3>领导与作用</h3>
            <table border="1">
                <tr><td>学校领导班子人数</td><td><asp:Literal ID="学校领导班子人数" runat="server" /></td></tr>
                <tr><td>校领导走访实习点平均数</td><td><asp:Literal ID="校领导走访实习点平均数" runat="server" /></td></tr>
                <tr><td>校领导听课的平均数</td><td><asp:Literal ID="校领导听课的平均数" runat="server" /></td></tr>
                <tr><td>校领导参与评教比例</td><td><asp:Literal ID="校领导参与评教比例" runat="server" /></td></tr>
                <tr><td>数字资源总量</td><td><asp:Literal ID="数字资源总量" runat="server" /></td></tr>
                <tr><td>全日制高职在校生总数占专职政治辅导员总数比例</td><td><asp:Literal ID="全日制高职在校生总数占专职政治辅导员总数比例" runat="server" /></td></tr>
                <tr><td>高职生均奖助金额</td><td><asp:Literal ID="高职生均奖助金额" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div6" runat="server" style="display:none">
            <h3>师资和队伍</h3>
            <table border="1">
                <tr><td>未折算总数</td><td><asp:Literal ID="未折算总数" runat="server" /></td></tr>
                <tr><td>未折算校内专任教师总数</td><td><asp:Literal ID="未折算校内专任教师总数" runat="server" /></td></tr>
                <tr><td>未折算校内兼课人员总数</td><td><asp:Literal ID="未折算校内兼课人员总数" runat="server" /></td></tr>
                <tr><td>未折算校外兼职教师总数</td><td><asp:Literal ID="未折算校外兼职教师总数" runat="server" /></td></tr>
                <tr><td>未折算校外兼课教师总数</td><td><asp:Literal ID="未折算校外兼课教师总数" runat="server" /></td></tr>
                <tr><td>未折算校内专任教师比例</td><td><asp:Literal ID="未折算校内专任教师比例" runat="server" /></td></tr>
                <tr><td>未折算校内兼课人员比例</td><td><asp:Literal ID="未折算校内兼课人员比例" runat="server" /></td></tr>
                <tr><td>未折算校外兼职教师比例</td><td><asp:Literal ID="未折算校外兼职教师比例" runat="server" /></td></tr>
                <tr><td>未折算校外兼课教师比例</td><td><asp:Literal ID="未折算校外兼课教师比例" runat="server" /></td></tr>
                <tr><td>折算总数</td><td><asp:Literal ID="折算总数" runat="server" /></td></tr>
                <tr><td>折算校内专任教师总数</td><td><asp:Literal ID="折算校内专任教师总数" runat="server" /></td></tr>
                <tr><td>折算校内兼课人员总数</td><td><asp:Literal ID="折算校内兼课人员总数" runat="server" /></td></tr>
                <tr><td>折算校外兼职教师总数</td><td><asp:Literal ID="折算校外兼职教师总数" runat="server" /></td></tr>
                <tr><td>折算校外兼课教师总数</td><td><asp:Literal ID="折算校外兼课教师总数" runat="server" /></td></tr>
                <tr><td>折算校内专任教师比例</td><td><asp:Literal ID="折算校内专任教师比例" runat="server" /></td></tr>
                <tr><td>折算校内兼课人员比例</td><td><asp:Literal ID="折算校内兼课人员比例" runat="server" /></td></tr>
                <tr><td>折算校外兼职教师比例</td><td><asp:Literal ID="折算校外兼职教师比例" runat="server" /></td></tr>
                <tr><td>折算校外兼课教师比例</td><td><asp:Literal ID="折算校外兼课教师比例" runat="server" /></td></tr>
                <tr><td>性别结构_男合计</td><td><asp:Literal ID="lt_性别结构_男合计" runat="server" /></td></tr>
                <tr><td>611_男总数</td><td><asp:Literal ID="lt_611_男总数" runat="server" /></td></tr>
                <tr><td>621_男总数</td><td><asp:Literal ID="lt_621_男总数" runat="server" /></td></tr>
                <tr><td>631_男总数</td><td><asp:Literal ID="lt_631_男总数" runat="server" /></td></tr>
                <tr><td>641_男总数</td><td><asp:Literal ID="lt_641_男总数" runat="server" /></td></tr>
                <tr><td>性别结构_男比例</td><td><asp:Literal ID="lt_性别结构_男比例" runat="server" /></td></tr>
                <tr><td>611_男比例</td><td><asp:Literal ID="lt_611_男比例" runat="server" /></td></tr>
                <tr><td>621_男比例</td><td><asp:Literal ID="lt_621_男比例" runat="server" /></td></tr>
                <tr><td>631_男比例</td><td><asp:Literal ID="lt_631_男比例" runat="server" /></td></tr>
                <tr><td>641_男比例</td><td><asp:Literal ID="lt_641_男比例" runat="server" /></td></tr>
                <tr><td>性别结构_女合计</td><td><asp:Literal ID="lt_性别结构_女合计" runat="server" /></td></tr>
                <tr><td>611_女总数</td><td><asp:Literal ID="lt_611_女总数" runat="server" /></td></tr>
                <tr><td>621_女总数</td><td><asp:Literal ID="lt_621_女总数" runat="server" /></td></tr>
                <tr><td>631_女总数</td><td><asp:Literal ID="lt_631_女总数" runat="server" /></td></tr>
                <tr><td>641_女总数</td><td><asp:Literal ID="lt_641_女总数" runat="server" /></td></tr>
                <tr><td>性别结构_女比例</td><td><asp:Literal ID="lt_性别结构_女比例" runat="server" /></td></tr>
                <tr><td>611_女比例</td><td><asp:Literal ID="lt_611_女比例" runat="server" /></td></tr>
                <tr><td>621_女比例</td><td><asp:Literal ID="lt_621_女比例" runat="server" /></td></tr>
                <tr><td>631_女比例</td><td><asp:Literal ID="lt_631_女比例" runat="server" /></td></tr>
                <tr><td>641_女比例</td><td><asp:Literal ID="lt_641_女比例" runat="server" /></td></tr>
                <tr><td>35以下</td><td><asp:Literal ID="lt_35以下" runat="server" /></td></tr>
                <tr><td>611_35以下总和</td><td><asp:Literal ID="lt_611_35以下总和" runat="server" /></td></tr>
                <tr><td>621_35以下总和</td><td><asp:Literal ID="lt_621_35以下总和" runat="server" /></td></tr>
                <tr><td>631_35以下总和</td><td><asp:Literal ID="lt_631_35以下总和" runat="server" /></td></tr>
                <tr><td>641_35以下总和</td><td><asp:Literal ID="lt_641_35以下总和" runat="server" /></td></tr>
                <tr><td>35以下比例</td><td><asp:Literal ID="lt_35以下比例" runat="server" /></td></tr>
                <tr><td>611_35以下比例</td><td><asp:Literal ID="lt_611_35以下比例" runat="server" /></td></tr>
                <tr><td>621_35以下比例</td><td><asp:Literal ID="lt_621_35以下比例" runat="server" /></td></tr>
                <tr><td>631_35以下比例</td><td><asp:Literal ID="lt_631_35以下比例" runat="server" /></td></tr>
                <tr><td>641_35以下比例</td><td><asp:Literal ID="lt_641_35以下比例" runat="server" /></td></tr>
                <tr><td>36_45</td><td><asp:Literal ID="lt_36_45" runat="server" /></td></tr>
                <tr><td>611_36_45总和</td><td><asp:Literal ID="lt_611_36_45总和" runat="server" /></td></tr>
                <tr><td>621_36_45总和</td><td><asp:Literal ID="lt_621_36_45总和" runat="server" /></td></tr>
                <tr><td>631_36_45总和</td><td><asp:Literal ID="lt_631_36_45总和" runat="server" /></td></tr>
                <tr><td>641_36_45总和</td><td><asp:Literal ID="lt_641_36_45总和" runat="server" /></td></tr>
                <tr><td>36_45比例</td><td><asp:Literal ID="lt_36_45比例" runat="server" /></td></tr>
                <tr><td>611_36_45比例</td><td><asp:Literal ID="lt_611_36_45比例" runat="server" /></td></tr>
                <tr><td>621_36_45比例</td><td><asp:Literal ID="lt_621_36_45比例" runat="server" /></td></tr>
                <tr><td>631_36_45比例</td><td><asp:Literal ID="lt_631_36_45比例" runat="server" /></td></tr>
                <tr><td>641_36_45比例</td><td><asp:Literal ID="lt_641_36_45比例" runat="server" /></td></tr>
                <tr><td>46_60</td><td><asp:Literal ID="lt_46_60" runat="server" /></td></tr>
                <tr><td>611_46_60总和</td><td><asp:Literal ID="lt_611_46_60总和" runat="server" /></td></tr>
                <tr><td>621_46_60总和</td><td><asp:Literal ID="lt_621_46_60总和" runat="server" /></td></tr>
                <tr><td>631_46_60总和</td><td><asp:Literal ID="lt_631_46_60总和" runat="server" /></td></tr>
                <tr><td>641_46_60总和</td><td><asp:Literal ID="lt_641_46_60总和" runat="server" /></td></tr>
                <tr><td>46_60比例</td><td><asp:Literal ID="lt_46_60比例" runat="server" /></td></tr>
                <tr><td>611_46_60比例</td><td><asp:Literal ID="lt_611_46_60比例" runat="server" /></td></tr>
                <tr><td>621_46_60比例</td><td><asp:Literal ID="lt_621_46_60比例" runat="server" /></td></tr>
                <tr><td>631_46_60比例</td><td><asp:Literal ID="lt_631_46_60比例" runat="server" /></td></tr>
                <tr><td>641_46_60比例</td><td><asp:Literal ID="lt_641_46_60比例" runat="server" /></td></tr>
                <tr><td>61以上</td><td><asp:Literal ID="lt_61以上" runat="server" /></td></tr>
                <tr><td>611_61以上总和</td><td><asp:Literal ID="lt_611_61以上总和" runat="server" /></td></tr>
                <tr><td>621_61以上总和</td><td><asp:Literal ID="lt_621_61以上总和" runat="server" /></td></tr>
                <tr><td>631_61以上总和</td><td><asp:Literal ID="lt_631_61以上总和" runat="server" /></td></tr>
                <tr><td>641_61以上总和</td><td><asp:Literal ID="lt_641_61以上总和" runat="server" /></td></tr>
                <tr><td>61以上比例</td><td><asp:Literal ID="lt_61以上比例" runat="server" /></td></tr>
                <tr><td>611_61以上比例</td><td><asp:Literal ID="lt_611_61以上比例" runat="server" /></td></tr>
                <tr><td>621_61以上比例</td><td><asp:Literal ID="lt_621_61以上比例" runat="server" /></td></tr>
                <tr><td>631_61以上比例</td><td><asp:Literal ID="lt_631_61以上比例" runat="server" /></td></tr>
                <tr><td>641_61以上比例</td><td><asp:Literal ID="lt_641_61以上比例" runat="server" /></td></tr>
                <tr><td>高级</td><td><asp:Literal ID="lt_高级" runat="server" /></td></tr>
                <tr><td>611_高级</td><td><asp:Literal ID="lt_611_高级" runat="server" /></td></tr>
                <tr><td>621_高级</td><td><asp:Literal ID="lt_621_高级" runat="server" /></td></tr>
                <tr><td>631_高级</td><td><asp:Literal ID="lt_631_高级" runat="server" /></td></tr>
                <tr><td>641_高级</td><td><asp:Literal ID="lt_641_高级" runat="server" /></td></tr>
                <tr><td>高级比例</td><td><asp:Literal ID="lt_高级比例" runat="server" /></td></tr>
                <tr><td>611_高级比例</td><td><asp:Literal ID="lt_611_高级比例" runat="server" /></td></tr>
                <tr><td>621_高级比例</td><td><asp:Literal ID="lt_621_高级比例" runat="server" /></td></tr>
                <tr><td>631_高级比例</td><td><asp:Literal ID="lt_631_高级比例" runat="server" /></td></tr>
                <tr><td>641_高级比例</td><td><asp:Literal ID="lt_641_高级比例" runat="server" /></td></tr>
                <tr><td>中级总和</td><td><asp:Literal ID="lt_中级总和" runat="server" /></td></tr>
                <tr><td>611_中级总和</td><td><asp:Literal ID="lt_611_中级总和" runat="server" /></td></tr>
                <tr><td>621_中级总和</td><td><asp:Literal ID="lt_621_中级总和" runat="server" /></td></tr>
                <tr><td>631_中级总和</td><td><asp:Literal ID="lt_631_中级总和" runat="server" /></td></tr>
                <tr><td>641_中级总和</td><td><asp:Literal ID="lt_641_中级总和" runat="server" /></td></tr>
                <tr><td>中级比例</td><td><asp:Literal ID="lt_中级比例" runat="server" /></td></tr>
                <tr><td>611_中级比例</td><td><asp:Literal ID="lt_611_中级比例" runat="server" /></td></tr>
                <tr><td>621_中级比例</td><td><asp:Literal ID="lt_621_中级比例" runat="server" /></td></tr>
                <tr><td>631_中级比例</td><td><asp:Literal ID="lt_631_中级比例" runat="server" /></td></tr>
                <tr><td>641_中级比例</td><td><asp:Literal ID="lt_641_中级比例" runat="server" /></td></tr>
                <tr><td>初级总和</td><td><asp:Literal ID="lt_初级总和" runat="server" /></td></tr>
                <tr><td>611_初级总和</td><td><asp:Literal ID="lt_611_初级总和" runat="server" /></td></tr>
                <tr><td>621_初级总和</td><td><asp:Literal ID="lt_621_初级总和" runat="server" /></td></tr>
                <tr><td>631_初级总和</td><td><asp:Literal ID="lt_631_初级总和" runat="server" /></td></tr>
                <tr><td>641_初级总和</td><td><asp:Literal ID="lt_641_初级总和" runat="server" /></td></tr>
                <tr><td>初级比例</td><td><asp:Literal ID="lt_初级比例" runat="server" /></td></tr>
                <tr><td>611_初级比例</td><td><asp:Literal ID="lt_611_初级比例" runat="server" /></td></tr>
                <tr><td>621_初级比例</td><td><asp:Literal ID="lt_621_初级比例" runat="server" /></td></tr>
                <tr><td>631_初级比例</td><td><asp:Literal ID="lt_631_初级比例" runat="server" /></td></tr>
                <tr><td>641_初级比例</td><td><asp:Literal ID="lt_641_初级比例" runat="server" /></td></tr>
                <tr><td>其他总和</td><td><asp:Literal ID="lt_其他总和" runat="server" /></td></tr>
                <tr><td>611_其他总和</td><td><asp:Literal ID="lt_611_其他总和" runat="server" /></td></tr>
                <tr><td>621_其他总和</td><td><asp:Literal ID="lt_621_其他总和" runat="server" /></td></tr>
                <tr><td>631_其他总和</td><td><asp:Literal ID="lt_631_其他总和" runat="server" /></td></tr>
                <tr><td>641_其他总和</td><td><asp:Literal ID="lt_641_其他总和" runat="server" /></td></tr>
                <tr><td>其他比例</td><td><asp:Literal ID="lt_其他比例" runat="server" /></td></tr>
                <tr><td>611_其他比例</td><td><asp:Literal ID="lt_611_其他比例" runat="server" /></td></tr>
                <tr><td>621_其他比例</td><td><asp:Literal ID="lt_621_其他比例" runat="server" /></td></tr>
                <tr><td>631_其他比例</td><td><asp:Literal ID="lt_631_其他比例" runat="server" /></td></tr>
                <tr><td>641_其他比例</td><td><asp:Literal ID="lt_641_其他比例" runat="server" /></td></tr>
                <tr><td>博士研究生总数</td><td><asp:Literal ID="lt_博士研究生总数" runat="server" /></td></tr>
                <tr><td>611_博士研究生总数</td><td><asp:Literal ID="lt_611_博士研究生总数" runat="server" /></td></tr>
                <tr><td>621_博士研究生总数</td><td><asp:Literal ID="lt_621_博士研究生总数" runat="server" /></td></tr>
                <tr><td>博士研究生比例</td><td><asp:Literal ID="lt_博士研究生比例" runat="server" /></td></tr>
                <tr><td>611_博士研究生比例</td><td><asp:Literal ID="lt_611_博士研究生比例" runat="server" /></td></tr>
                <tr><td>621_博士研究生比例</td><td><asp:Literal ID="lt_621_博士研究生比例" runat="server" /></td></tr>
                <tr><td>硕士研究生总数</td><td><asp:Literal ID="lt_硕士研究生总数" runat="server" /></td></tr>
                <tr><td>611_硕士研究生总数</td><td><asp:Literal ID="lt_611_硕士研究生总数" runat="server" /></td></tr>
                <tr><td>621_硕士研究生总数</td><td><asp:Literal ID="lt_621_硕士研究生总数" runat="server" /></td></tr>
                <tr><td>硕士研究生比例</td><td><asp:Literal ID="lt_硕士研究生比例" runat="server" /></td></tr>
                <tr><td>611_硕士研究生比例</td><td><asp:Literal ID="lt_611_硕士研究生比例" runat="server" /></td></tr>
                <tr><td>621_硕士研究生比例</td><td><asp:Literal ID="lt_621_硕士研究生比例" runat="server" /></td></tr>
                <tr><td>大学总数</td><td><asp:Literal ID="lt_大学总数" runat="server" /></td></tr>
                <tr><td>611_大学总数</td><td><asp:Literal ID="lt_611_大学总数" runat="server" /></td></tr>
                <tr><td>621_大学总数</td><td><asp:Literal ID="lt_621_大学总数" runat="server" /></td></tr>
                <tr><td>大学比例</td><td><asp:Literal ID="lt_大学比例" runat="server" /></td></tr>
                <tr><td>611_大学比例</td><td><asp:Literal ID="lt_611_大学比例" runat="server" /></td></tr>
                <tr><td>621_大学比例</td><td><asp:Literal ID="lt_621_大学比例" runat="server" /></td></tr>
                <tr><td>专科总数</td><td><asp:Literal ID="lt_专科总数" runat="server" /></td></tr>
                <tr><td>611_专科总数</td><td><asp:Literal ID="lt_611_专科总数" runat="server" /></td></tr>
                <tr><td>621_专科总数</td><td><asp:Literal ID="lt_621_专科总数" runat="server" /></td></tr>
                <tr><td>专科比例</td><td><asp:Literal ID="lt_专科比例" runat="server" /></td></tr>
                <tr><td>611_专科比例</td><td><asp:Literal ID="lt_611_专科比例" runat="server" /></td></tr>
                <tr><td>621_专科比例</td><td><asp:Literal ID="lt_621_专科比例" runat="server" /></td></tr>
                <tr><td>专科以下总数</td><td><asp:Literal ID="lt_专科以下总数" runat="server" /></td></tr>
                <tr><td>611_专科以下总数</td><td><asp:Literal ID="lt_611_专科以下总数" runat="server" /></td></tr>
                <tr><td>621_专科以下总数</td><td><asp:Literal ID="lt_621_专科以下总数" runat="server" /></td></tr>
                <tr><td>专科以下比例</td><td><asp:Literal ID="lt_专科以下比例" runat="server" /></td></tr>
                <tr><td>611_专科以下比例</td><td><asp:Literal ID="lt_611_专科以下比例" runat="server" /></td></tr>
                <tr><td>621_专科以下比例</td><td><asp:Literal ID="lt_621_专科以下比例" runat="server" /></td></tr>
                <tr><td>博士总数</td><td><asp:Literal ID="lt_博士总数" runat="server" /></td></tr>
                <tr><td>611_博士总数</td><td><asp:Literal ID="lt_611_博士总数" runat="server" /></td></tr>
                <tr><td>621_博士总数</td><td><asp:Literal ID="lt_621_博士总数" runat="server" /></td></tr>
                <tr><td>博士比例</td><td><asp:Literal ID="lt_博士比例" runat="server" /></td></tr>
                <tr><td>611_博士比例</td><td><asp:Literal ID="lt_611_博士比例" runat="server" /></td></tr>
                <tr><td>621_博士比例</td><td><asp:Literal ID="lt_621_博士比例" runat="server" /></td></tr>
                <tr><td>硕士总数</td><td><asp:Literal ID="lt_硕士总数" runat="server" /></td></tr>
                <tr><td>611_硕士总数</td><td><asp:Literal ID="lt_611_硕士总数" runat="server" /></td></tr>
                <tr><td>621_硕士总数</td><td><asp:Literal ID="lt_621_硕士总数" runat="server" /></td></tr>
                <tr><td>硕士比例</td><td><asp:Literal ID="lt_硕士比例" runat="server" /></td></tr>
                <tr><td>611_硕士比例</td><td><asp:Literal ID="lt_611_硕士比例" runat="server" /></td></tr>
                <tr><td>621_硕士比例</td><td><asp:Literal ID="lt_621_硕士比例" runat="server" /></td></tr>
                <tr><td>学士总数</td><td><asp:Literal ID="lt_学士总数" runat="server" /></td></tr>
                <tr><td>611_学士总数</td><td><asp:Literal ID="lt_611_学士总数" runat="server" /></td></tr>
                <tr><td>621_学士总数</td><td><asp:Literal ID="lt_621_学士总数" runat="server" /></td></tr>
                <tr><td>学士比例</td><td><asp:Literal ID="lt_学士比例" runat="server" /></td></tr>
                <tr><td>611_学士比例</td><td><asp:Literal ID="lt_611_学士比例" runat="server" /></td></tr>
                <tr><td>621_学士比例</td><td><asp:Literal ID="lt_621_学士比例" runat="server" /></td></tr>
                <tr><td>双师素质教师数</td><td><asp:Literal ID="双师素质教师数" runat="server" /></td></tr>
                <tr><td>少数民族总数</td><td><asp:Literal ID="lt_少数民族总数" runat="server" /></td></tr>
                <tr><td>611_少数民族总数</td><td><asp:Literal ID="lt_611_少数民族总数" runat="server" /></td></tr>
                <tr><td>621_少数民族总数</td><td><asp:Literal ID="lt_621_少数民族总数" runat="server" /></td></tr>
                <tr><td>少数民族比例</td><td><asp:Literal ID="lt_少数民族比例" runat="server" /></td></tr>
                <tr><td>611_少数民族比例</td><td><asp:Literal ID="lt_611_少数民族比例" runat="server" /></td></tr>
                <tr><td>621_少数民族比例</td><td><asp:Literal ID="lt_621_少数民族比例" runat="server" /></td></tr>
                <tr><td>课程总数</td><td><asp:Literal ID="lt_课程总数" runat="server" /></td></tr>
                <tr><td>611_课程总数</td><td><asp:Literal ID="lt_611_课程总数" runat="server" /></td></tr>
                <tr><td>621_课程总数</td><td><asp:Literal ID="lt_621_课程总数" runat="server" /></td></tr>
                <tr><td>631_课程总数</td><td><asp:Literal ID="lt_631_课程总数" runat="server" /></td></tr>
                <tr><td>641_课程总数</td><td><asp:Literal ID="lt_641_课程总数" runat="server" /></td></tr>
                <tr><td>课程比例</td><td><asp:Literal ID="lt_课程比例" runat="server" /></td></tr>
                <tr><td>611_课程比例</td><td><asp:Literal ID="lt_611_课程比例" runat="server" /></td></tr>
                <tr><td>621_课程比例</td><td><asp:Literal ID="lt_621_课程比例" runat="server" /></td></tr>
                <tr><td>631_课程比例</td><td><asp:Literal ID="lt_631_课程比例" runat="server" /></td></tr>
                <tr><td>641_课程比例</td><td><asp:Literal ID="lt_641_课程比例" runat="server" /></td></tr>
                <tr><td>A类总数</td><td><asp:Literal ID="lt_A类总数" runat="server" /></td></tr>
                <tr><td>611_A类总数</td><td><asp:Literal ID="lt_611_A类总数" runat="server" /></td></tr>
                <tr><td>621_A类总数</td><td><asp:Literal ID="lt_621_A类总数" runat="server" /></td></tr>
                <tr><td>631_A类总数</td><td><asp:Literal ID="lt_631_A类总数" runat="server" /></td></tr>
                <tr><td>641_A类总数</td><td><asp:Literal ID="lt_641_A类总数" runat="server" /></td></tr>
                <tr><td>A类比例</td><td><asp:Literal ID="lt_A类比例" runat="server" /></td></tr>
                <tr><td>611_A类比例</td><td><asp:Literal ID="lt_611_A类比例" runat="server" /></td></tr>
                <tr><td>621_A类比例</td><td><asp:Literal ID="lt_621_A类比例" runat="server" /></td></tr>
                <tr><td>631_A类比例</td><td><asp:Literal ID="lt_631_A类比例" runat="server" /></td></tr>
                <tr><td>641_A类比例</td><td><asp:Literal ID="lt_641_A类比例" runat="server" /></td></tr>
                <tr><td>B类总数</td><td><asp:Literal ID="lt_B类总数" runat="server" /></td></tr>
                <tr><td>611_B类总数</td><td><asp:Literal ID="lt_611_B类总数" runat="server" /></td></tr>
                <tr><td>621_B类总数</td><td><asp:Literal ID="lt_621_B类总数" runat="server" /></td></tr>
                <tr><td>631_B类总数</td><td><asp:Literal ID="lt_631_B类总数" runat="server" /></td></tr>
                <tr><td>641_B类总数</td><td><asp:Literal ID="lt_641_B类总数" runat="server" /></td></tr>
                <tr><td>B类比例</td><td><asp:Literal ID="lt_B类比例" runat="server" /></td></tr>
                <tr><td>611_B类比例</td><td><asp:Literal ID="lt_611_B类比例" runat="server" /></td></tr>
                <tr><td>621_B类比例</td><td><asp:Literal ID="lt_621_B类比例" runat="server" /></td></tr>
                <tr><td>631_B类比例</td><td><asp:Literal ID="lt_631_B类比例" runat="server" /></td></tr>
                <tr><td>641_B类比例</td><td><asp:Literal ID="lt_641_B类比例" runat="server" /></td></tr>
                <tr><td>C类总数</td><td><asp:Literal ID="lt_C类总数" runat="server" /></td></tr>
                <tr><td>611_C类总数</td><td><asp:Literal ID="lt_611_C类总数" runat="server" /></td></tr>
                <tr><td>621_C类总数</td><td><asp:Literal ID="lt_621_C类总数" runat="server" /></td></tr>
                <tr><td>631_C类总数</td><td><asp:Literal ID="lt_631_C类总数" runat="server" /></td></tr>
                <tr><td>641_C类总数</td><td><asp:Literal ID="lt_641_C类总数" runat="server" /></td></tr>
                <tr><td>C类比例</td><td><asp:Literal ID="lt_C类比例" runat="server" /></td></tr>
                <tr><td>611_C类比例</td><td><asp:Literal ID="lt_611_C类比例" runat="server" /></td></tr>
                <tr><td>621_C类比例</td><td><asp:Literal ID="lt_621_C类比例" runat="server" /></td></tr>
                <tr><td>631_C类比例</td><td><asp:Literal ID="lt_631_C类比例" runat="server" /></td></tr>
                <tr><td>641_C类比例</td><td><asp:Literal ID="lt_641_C类比例" runat="server" /></td></tr>
                <tr><td>公共课总数</td><td><asp:Literal ID="lt_公共课总数" runat="server" /></td></tr>
                <tr><td>611_公共课总数</td><td><asp:Literal ID="lt_611_公共课总数" runat="server" /></td></tr>
                <tr><td>621_公共课总数</td><td><asp:Literal ID="lt_621_公共课总数" runat="server" /></td></tr>
                <tr><td>631_公共课总数</td><td><asp:Literal ID="lt_631_公共课总数" runat="server" /></td></tr>
                <tr><td>641_公共课总数</td><td><asp:Literal ID="lt_641_公共课总数" runat="server" /></td></tr>
                <tr><td>公共课比例</td><td><asp:Literal ID="lt_公共课比例" runat="server" /></td></tr>
                <tr><td>611_公共课比例</td><td><asp:Literal ID="lt_611_公共课比例" runat="server" /></td></tr>
                <tr><td>621_公共课比例</td><td><asp:Literal ID="lt_621_公共课比例" runat="server" /></td></tr>
                <tr><td>631_公共课比例</td><td><asp:Literal ID="lt_631_公共课比例" runat="server" /></td></tr>
                <tr><td>641_公共课比例</td><td><asp:Literal ID="lt_641_公共课比例" runat="server" /></td></tr>
                <tr><td>专业基础课总数</td><td><asp:Literal ID="lt_专业基础课总数" runat="server" /></td></tr>
                <tr><td>611_专业基础课总数</td><td><asp:Literal ID="lt_611_专业基础课总数" runat="server" /></td></tr>
                <tr><td>621_专业基础课总数</td><td><asp:Literal ID="lt_621_专业基础课总数" runat="server" /></td></tr>
                <tr><td>631_专业基础课总数</td><td><asp:Literal ID="lt_631_专业基础课总数" runat="server" /></td></tr>
                <tr><td>641_专业基础课总数</td><td><asp:Literal ID="lt_641_专业基础课总数" runat="server" /></td></tr>
                <tr><td>专业基础课比例</td><td><asp:Literal ID="lt_专业基础课比例" runat="server" /></td></tr>
                <tr><td>611_专业基础课比例</td><td><asp:Literal ID="lt_611_专业基础课比例" runat="server" /></td></tr>
                <tr><td>621_专业基础课比例</td><td><asp:Literal ID="lt_621_专业基础课比例" runat="server" /></td></tr>
                <tr><td>631_专业基础课比例</td><td><asp:Literal ID="lt_631_专业基础课比例" runat="server" /></td></tr>
                <tr><td>641_专业基础课比例</td><td><asp:Literal ID="lt_641_专业基础课比例" runat="server" /></td></tr>
                <tr><td>专业课总数</td><td><asp:Literal ID="lt_专业课总数" runat="server" /></td></tr>
                <tr><td>611_专业课总数</td><td><asp:Literal ID="lt_611_专业课总数" runat="server" /></td></tr>
                <tr><td>621_专业课总数</td><td><asp:Literal ID="lt_621_专业课总数" runat="server" /></td></tr>
                <tr><td>631_专业课总数</td><td><asp:Literal ID="lt_631_专业课总数" runat="server" /></td></tr>
                <tr><td>641_专业课总数</td><td><asp:Literal ID="lt_641_专业课总数" runat="server" /></td></tr>
                <tr><td>专业课比例</td><td><asp:Literal ID="lt_专业课比例" runat="server" /></td></tr>
                <tr><td>611_专业课比例</td><td><asp:Literal ID="lt_611_专业课比例" runat="server" /></td></tr>
                <tr><td>621_专业课比例</td><td><asp:Literal ID="lt_621_专业课比例" runat="server" /></td></tr>
                <tr><td>631_专业课比例</td><td><asp:Literal ID="lt_631_专业课比例" runat="server" /></td></tr>
                <tr><td>641_专业课比例</td><td><asp:Literal ID="lt_641_专业课比例" runat="server" /></td></tr>
                <tr><td>611_平均教学工作量</td><td><asp:Literal ID="lt_611_平均教学工作量" runat="server" /></td></tr>
                <tr><td>621_平均教学工作量</td><td><asp:Literal ID="lt_621_平均教学工作量" runat="server" /></td></tr>
                <tr><td>631_平均教学工作量</td><td><asp:Literal ID="lt_631_平均教学工作量" runat="server" /></td></tr>
                <tr><td>641_平均教学工作量</td><td><asp:Literal ID="lt_641_平均教学工作量" runat="server" /></td></tr>
                <tr><td>611_平均周学时</td><td><asp:Literal ID="lt_611_平均周学时" runat="server" /></td></tr>
                <tr><td>621_平均周学时</td><td><asp:Literal ID="lt_621_平均周学时" runat="server" /></td></tr>
                <tr><td>631_平均周学时</td><td><asp:Literal ID="lt_631_平均周学时" runat="server" /></td></tr>
                <tr><td>641_平均周学时</td><td><asp:Literal ID="lt_641_平均周学时" runat="server" /></td></tr>
                <tr><td>双师素质教师占专任教师的比例</td><td><asp:Literal ID="双师素质教师占专任教师的比例" runat="server" /></td></tr>
                <tr><td>专业教师中双师素质教师数</td><td><asp:Literal ID="专业教师中双师素质教师数" runat="server" /></td></tr>
                <tr><td>专业教师中双师素质教师占专任教师的比例</td><td><asp:Literal ID="专业教师中双师素质教师占专任教师的比例" runat="server" /></td></tr>
                <tr><td>具有高级职务教师占专任教师的比例</td><td><asp:Literal ID="具有高级职务教师占专任教师的比例" runat="server" /></td></tr>
                <tr><td>省级及以上教学名师数</td><td><asp:Literal ID="省级及以上教学名师数" runat="server" /></td></tr>
            </table>
            <h4>各行政所属专业(主要)的教职工</h4>
            <table border="1">
                <tr><th>专业代码</th><th>专业名称</th><th>人数</th></tr>
                <asp:Repeater ID="rpzhuyao" runat="server"><ItemTemplate>
                <tr><td><%# Eval("专业代码") %></td><td><%# Eval("专业名称") %></td><td><%# Eval("人数") %></td></tr>
                </ItemTemplate></asp:Repeater>
            </table>
        </div>
        <div id="div7" runat="server" style="display:none">
            <h3>校企合作</h3>
            <table border="1">
                <tr><td>有合作企业的专业数占专业设置总数比例</td><td><asp:Literal ID="有合作企业的专业数占专业设置总数比例" runat="server" /></td></tr>
                <tr><td>合作企业订单培养人数占全日制高职在校生人数比例</td><td><asp:Literal ID="合作企业订单培养人数占全日制高职在校生人数比例" runat="server" /></td></tr>
                <tr><td>企业录用顶岗实习毕业生比例</td><td><asp:Literal ID="企业录用顶岗实习毕业生比例" runat="server" /></td></tr>
                <tr><td>校企合作共同开发课程门数占开设课程总门数比例</td><td><asp:Literal ID="校企合作共同开发课程门数占开设课程总门数比例" runat="server" /></td></tr>
                <tr><td>专业拥有校企合作共同开发教材数</td><td><asp:Literal ID="专业拥有校企合作共同开发教材数" runat="server" /></td></tr>
                <tr><td>学校为企业技术服务年收入</td><td><asp:Literal ID="学校为企业技术服务年收入" runat="server" /></td></tr>
                <tr><td>学校为合作企业年培训员工</td><td><asp:Literal ID="学校为合作企业年培训员工" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div8" runat="server" style="display:none">
            <h3>教学管理</h3>
            <table border="1">
                <tr><td>已制定的文件总数</td><td><asp:Literal ID="已制定的文件总数" runat="server" /></td></tr>
                <tr><td>评教客体覆盖面</td><td><asp:Literal ID="评教客体覆盖面" runat="server" /></td></tr>
                <tr><td>学生参与评教比例</td><td><asp:Literal ID="学生参与评教比例" runat="server" /></td></tr>
                <tr><td>同行参与评教比例</td><td><asp:Literal ID="同行参与评教比例" runat="server" /></td></tr>
                <tr><td>社会参与评教比例</td><td><asp:Literal ID="社会参与评教比例" runat="server" /></td></tr>
                <tr><td>具有本科及以上学历的专职教学管理人数占专职教学管理人员总数比例</td><td><asp:Literal ID="具有本科及以上学历的专职教学管理人数占专职教学管理人员总数比例" runat="server" /></td></tr>
                <tr><td>专职督导人员平均周工作时间</td><td><asp:Literal ID="专职督导人员平均周工作时间" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div9" runat="server" style="display:none">
            <h3>专业与课程建设</h3>
            <table border="1">
                <tr><td>专业设置总数</td><td><asp:Literal ID="lt_专业设置总数" runat="server" /></td></tr>
                <tr><td>招生专业数</td><td><asp:Literal ID="lt_招生专业数" runat="server" /></td></tr>
                <tr><td>新增专业数</td><td><asp:Literal ID="lt_新增专业数" runat="server" /></td></tr>
                <tr><td>停招专业数</td><td><asp:Literal ID="lt_停招专业数" runat="server" /></td></tr>
                <tr><td>撤销专业数</td><td><asp:Literal ID="lt_撤销专业数" runat="server" /></td></tr>
                <tr><td>重点专业国家级</td><td><asp:Literal ID="lt_重点专业国家级" runat="server" /></td></tr>
                <tr><td>重点专业省级</td><td><asp:Literal ID="lt_重点专业省级" runat="server" /></td></tr>
                <tr><td>重点专业为国家级比例</td><td><asp:Literal ID="lt_重点专业为国家级比例" runat="server" /></td></tr>
                <tr><td>特色专业国家级</td><td><asp:Literal ID="lt_特色专业国家级" runat="server" /></td></tr>
                <tr><td>特色专业省级</td><td><asp:Literal ID="lt_特色专业省级" runat="server" /></td></tr>
                <tr><td>特色专业省级比例</td><td><asp:Literal ID="lt_特色专业省级比例" runat="server" /></td></tr>
                <tr><td>开设课程总数</td><td><asp:Literal ID="lt_开设课程总数" runat="server" /></td></tr>
                <tr><td>开设课程A类课程数</td><td><asp:Literal ID="lt_开设课程A类课程数" runat="server" /></td></tr>
                <tr><td>开设课程B类课程数</td><td><asp:Literal ID="lt_开设课程B类课程数" runat="server" /></td></tr>
                <tr><td>开设课程C类课程数</td><td><asp:Literal ID="lt_开设课程C类课程数" runat="server" /></td></tr>
                <tr><td>课程设置公共课</td><td><asp:Literal ID="lt_课程设置公共课" runat="server" /></td></tr>
                <tr><td>课程设置专业基础课</td><td><asp:Literal ID="lt_课程设置专业基础课" runat="server" /></td></tr>
                <tr><td>课程设置专业课</td><td><asp:Literal ID="lt_课程设置专业课" runat="server" /></td></tr>
                <tr><td>专任教师授课情况课程总数</td><td><asp:Literal ID="lt_专任教师授课情况课程总数" runat="server" /></td></tr>
                <tr><td>专任教师授课情况A类课程数</td><td><asp:Literal ID="lt_专任教师授课情况A类课程数" runat="server" /></td></tr>
                <tr><td>专任教师授课情况B类课程数</td><td><asp:Literal ID="lt_专任教师授课情况B类课程数" runat="server" /></td></tr>
                <tr><td>专任教师授课情况C类课程数</td><td><asp:Literal ID="lt_专任教师授课情况C类课程数" runat="server" /></td></tr>
                <tr><td>专任教师授课情况公共课</td><td><asp:Literal ID="lt_专任教师授课情况公共课" runat="server" /></td></tr>
                <tr><td>专任教师授课情况专业基础课</td><td><asp:Literal ID="lt_专任教师授课情况专业基础课" runat="server" /></td></tr>
                <tr><td>专任教师授课情况专业课</td><td><asp:Literal ID="lt_专任教师授课情况专业课" runat="server" /></td></tr>
                <tr><td>精品课程情况国家级</td><td><asp:Literal ID="lt_精品课程情况国家级" runat="server" /></td></tr>
                <tr><td>精品课程情况省市级</td><td><asp:Literal ID="lt_精品课程情况省市级" runat="server" /></td></tr>
                <tr><td>精品课程情况比例</td><td><asp:Literal ID="lt_精品课程情况比例" runat="server" /></td></tr>
                <tr><td>毕业生获得符合专业面向的职业资格证书率</td><td><asp:Literal ID="lt_毕业生获得符合专业面向的职业资格证书率" runat="server" /></td></tr>
                <tr><td>中级及以上职业资格证书种类数</td><td><asp:Literal ID="lt_中级及以上职业资格证书种类数" runat="server" /></td></tr>
            </table>
            <h4>专业课程类型结构</h4>
            <table border="1">
                <tr><th>专业代码</th><th>专业名称</th><th>专业方向代码</th><th>专业方向名称</th><th>总课时数</th><th>A类课时数</th><th>A类比例</th><th>B类课时数</th><th>B类比例</th><th>C类课时数</th><th>C类比例</th><th>课证融通课程课时数</th><th>课证融通课程比例</th></tr>
                <asp:Repeater ID="rp_专业课程类型结构" runat="server"><ItemTemplate>
                <tr><td><%# Eval("专业代码") %></td><td><%# Eval("专业名称") %></td><td><%# Eval("专业方向代码") %></td><td><%# Eval("专业方向名称") %></td><td><%# Eval("总课时数") %></td><td><%# Eval("A类课时数") %></td><td><%# Eval("A类比例") %></td><td><%# Eval("B类课时数") %></td><td><%# Eval("B类比例") %></td><td><%# Eval("C类课时数") %></td><td><%# Eval("C类比例") %></td><td><%# Eval("课证融通课程课时数") %></td><td><%# Eval("课证融通课程比例") %></td></tr>
                </ItemTemplate></asp:Repeater>
                <tr><td><asp:Literal ID="lt_专业课程类型结构专业代码" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构专业代码专业名称" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构专业方向代码" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构专业方向名称" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构总课时数" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课时数A类" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课时数A类比例" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课时数B类" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课时数B类比例" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课时数C类" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课时数C类比例" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课证融通课程课时数" runat="server" /></td><td><asp:Literal ID="lt_专业课程类型结构课证融通课程比例" runat="server" /></td></tr>
            </table>
            <h4>专业课程属性结构</h4>
            <table border="1">
                <tr><th>专业代码</th><th>专业名称</th><th>专业方向代码</th><th>专业方向名称</th><th>总课时数</th><th>公共课课时数</th><th>公共课比例</th><th>专业基础课课时数</th><th>专业基础课比例</th><th>专业课课时数</th><th>专业课比例</th></tr>
                <asp:Repeater ID="rp_专业课程属性结构" runat="server"><ItemTemplate>
                <tr><td><%# Eval("专业代码") %></td><td><%# Eval("专业名称") %></td><td><%# Eval("专业方向代码") %></td><td><%# Eval("专业方向名称") %></td><td><%# Eval("总课时数") %></td><td><%# Eval("公共课课时数") %></td><td><%# Eval("公共课比例") %></td><td><%# Eval("专业基础课课时数") %></td><td><%# Eval("专业基础课比例") %></td><td><%# Eval("专业课课时数") %></td><td><%# Eval("专业课比例") %></td></tr>
                </ItemTemplate></asp:Repeater>
                <tr><td><asp:Literal ID="lt_专业课程属性结构专业代码" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构专业名称" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构专业方向代码" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构专业方向名称" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构总课时数" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构公共课课时数" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构公共课课时数比例" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构专业基础课课时数" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构专业基础课比例" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构专业课课时数" runat="server" /></td><td><asp:Literal ID="lt_专业课程属性结构专业课比例" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div10" runat="server" style="display:none">
            <h3>社会评价</h3>
            <table border="1">
                <tr><td>计划招生数</td><td><asp:Literal ID="lt_计划招生数" runat="server" /></td></tr>
                <tr><td>实际录取数人数</td><td><asp:Literal ID="lt_实际录取数人数" runat="server" /></td></tr>
                <tr><td>实际录取数比例</td><td><asp:Literal ID="lt_实际录取数比例" runat="server" /></td></tr>
                <tr><td>实际报到数人数</td><td><asp:Literal ID="lt_实际报到数人数" runat="server" /></td></tr>
                <tr><td>实际报到数比例</td><td><asp:Literal ID="lt_实际报到数比例" runat="server" /></td></tr>
                <tr><td>毕业生数</td><td><asp:Literal ID="lt_毕业生数" runat="server" /></td></tr>
                <tr><td>就业人数</td><td><asp:Literal ID="lt_就业人数" runat="server" /></td></tr>
                <tr><td>就业比例</td><td><asp:Literal ID="lt_就业比例" runat="server" /></td></tr>
                <tr><td>普通高中生毕业生数</td><td><asp:Literal ID="lt_普通高中生毕业生数" runat="server" /></td></tr>
                <tr><td>普通高中生就业数</td><td><asp:Literal ID="lt_普通高中生就业数" runat="server" /></td></tr>
                <tr><td>普通高中生比例</td><td><asp:Literal ID="lt_普通高中生比例" runat="server" /></td></tr>
                <tr><td>三校生毕业生数</td><td><asp:Literal ID="lt_三校生毕业生数" runat="server" /></td></tr>
                <tr><td>三校生就业数</td><td><asp:Literal ID="lt_三校生就业数" runat="server" /></td></tr>
                <tr><td>三校生比例</td><td><asp:Literal ID="lt_三校生比例" runat="server" /></td></tr>
                <tr><td>3加2毕业生数</td><td><asp:Literal ID="lt_3加2毕业生数" runat="server" /></td></tr>
                <tr><td>3加2就业数</td><td><asp:Literal ID="lt_3加2就业数" runat="server" /></td></tr>
                <tr><td>3加2比例</td><td><asp:Literal ID="lt_3加2比例" runat="server" /></td></tr>
                <tr><td>五年制高职毕业生数</td><td><asp:Literal ID="lt_五年制高职毕业生数" runat="server" /></td></tr>
                <tr><td>五年制高职就业数</td><td><asp:Literal ID="lt_五年制高职就业数" runat="server" /></td></tr>
                <tr><td>五年制高职比例</td><td><asp:Literal ID="lt_五年制高职比例" runat="server" /></td></tr>
                <tr><td>基于高考的知识加技能招生毕业生数</td><td><asp:Literal ID="lt_基于高考的知识加技能招生毕业生数" runat="server" /></td></tr>
                <tr><td>基于高考的知识加技能招生就业数</td><td><asp:Literal ID="lt_基于高考的知识加技能招生就业数" runat="server" /></td></tr>
                <tr><td>基于高考的知识加技能招生比例</td><td><asp:Literal ID="lt_基于高考的知识加技能招生比例" runat="server" /></td></tr>
                <tr><td>基于高考直接招生毕业生数</td><td><asp:Literal ID="lt_基于高考直接招生毕业生数" runat="server" /></td></tr>
                <tr><td>基于高考直接招生就业数</td><td><asp:Literal ID="lt_基于高考直接招生就业数" runat="server" /></td></tr>
                <tr><td>基于高考直接招生比例</td><td><asp:Literal ID="lt_基于高考直接招生比例" runat="server" /></td></tr>
                <tr><td>对口招生毕业生数</td><td><asp:Literal ID="lt_对口招生毕业生数" runat="server" /></td></tr>
                <tr><td>对口招生就业数</td><td><asp:Literal ID="lt_对口招生就业数" runat="server" /></td></tr>
                <tr><td>对口招生比例</td><td><asp:Literal ID="lt_对口招生比例" runat="server" /></td></tr>
                <tr><td>单独考试招生毕业生数</td><td><asp:Literal ID="lt_单独考试招生毕业生数" runat="server" /></td></tr>
                <tr><td>单独考试招生就业数</td><td><asp:Literal ID="lt_单独考试招生就业数" runat="server" /></td></tr>
                <tr><td>单独考试招生比例</td><td><asp:Literal ID="lt_单独考试招生比例" runat="server" /></td></tr>
                <tr><td>综合评价招生毕业生数</td><td><asp:Literal ID="lt_综合评价招生毕业生数" runat="server" /></td></tr>
                <tr><td>综合评价招生就业数</td><td><asp:Literal ID="lt_综合评价招生就业数" runat="server" /></td></tr>
                <tr><td>综合评价招生比例</td><td><asp:Literal ID="lt_综合评价招生比例" runat="server" /></td></tr>
                <tr><td>中高职贯通的招生毕业生数</td><td><asp:Literal ID="lt_中高职贯通的招生毕业生数" runat="server" /></td></tr>
                <tr><td>中高职贯通的招生就业数</td><td><asp:Literal ID="lt_中高职贯通的招生就业数" runat="server" /></td></tr>
                <tr><td>中高职贯通的招生比例</td><td><asp:Literal ID="lt_中高职贯通的招生比例" runat="server" /></td></tr>
                <tr><td>技能拔尖人才免试招生毕业生数</td><td><asp:Literal ID="lt_技能拔尖人才免试招生毕业生数" runat="server" /></td></tr>
                <tr><td>技能拔尖人才免试招生就业数</td><td><asp:Literal ID="lt_技能拔尖人才免试招生就业数" runat="server" /></td></tr>
                <tr><td>技能拔尖人才免试招生比例</td><td><asp:Literal ID="lt_技能拔尖人才免试招生比例" runat="server" /></td></tr>
                <tr><td>其他毕业生数</td><td><asp:Literal ID="lt_其他毕业生数" runat="server" /></td></tr>
                <tr><td>其他就业数</td><td><asp:Literal ID="lt_其他就业数" runat="server" /></td></tr>
                <tr><td>762其他比例</td><td><asp:Literal ID="lt_762其他比例" runat="server" /></td></tr>
                <tr><td>上届毕业生情况</td><td><asp:Literal ID="lt_上届毕业生情况" runat="server" /></td></tr>
                <tr><td>12月31日就业人数</td><td><asp:Literal ID="lt_12月31日就业人数" runat="server" /></td></tr>
                <tr><td>12月31日就业比例</td><td><asp:Literal ID="lt_12月31日就业比例" runat="server" /></td></tr>
                <tr><td>用人单位满意度情况人数</td><td><asp:Literal ID="lt_用人单位满意度情况人数" runat="server" /></td></tr>
                <tr><td>用人单位满意度情况比例</td><td><asp:Literal ID="lt_用人单位满意度情况比例" runat="server" /></td></tr>
                <tr><td>一般满意人数</td><td><asp:Literal ID="lt_一般满意人数" runat="server" /></td></tr>
                <tr><td>一般满意比例</td><td><asp:Literal ID="lt_一般满意比例" runat="server" /></td></tr>
                <tr><td>不满意人数</td><td><asp:Literal ID="lt_不满意人数" runat="server" /></td></tr>
                <tr><td>不满意比例</td><td><asp:Literal ID="lt_不满意比例" runat="server" /></td></tr>
                <tr><td>学生报考本校原因人数</td><td><asp:Literal ID="lt_学生报考本校原因人数" runat="server" /></td></tr>
                <tr><td>学生报考本校原因比例</td><td><asp:Literal ID="lt_学生报考本校原因比例" runat="server" /></td></tr>
                <tr><td>专业爱好人数</td><td><asp:Literal ID="lt_专业爱好人数" runat="server" /></td></tr>
                <tr><td>专业爱好比例</td><td><asp:Literal ID="lt_专业爱好比例" runat="server" /></td></tr>
                <tr><td>就业优势人数</td><td><asp:Literal ID="lt_就业优势人数" runat="server" /></td></tr>
                <tr><td>就业优势比例</td><td><asp:Literal ID="lt_就业优势比例" runat="server" /></td></tr>
                <tr><td>技能培养人数</td><td><asp:Literal ID="lt_技能培养人数" runat="server" /></td></tr>
                <tr><td>技能培养比例</td><td><asp:Literal ID="lt_技能培养比例" runat="server" /></td></tr>
                <tr><td>地理位置人数</td><td><asp:Literal ID="lt_地理位置人数" runat="server" /></td></tr>
                <tr><td>地理位置比例</td><td><asp:Literal ID="lt_地理位置比例" runat="server" /></td></tr>
                <tr><td>他人推荐人数</td><td><asp:Literal ID="lt_他人推荐人数" runat="server" /></td></tr>
                <tr><td>他人推荐比例</td><td><asp:Literal ID="lt_他人推荐比例" runat="server" /></td></tr>
                <tr><td>763其他人数</td><td><asp:Literal ID="lt_763其他人数" runat="server" /></td></tr>
                <tr><td>763其他比例</td><td><asp:Literal ID="lt_763其他比例" runat="server" /></td></tr>
                <tr><td>学校当年招生总数</td><td><asp:Literal ID="lt_学校当年招生总数" runat="server" /></td></tr>
                <tr><td>当年复转军人招生数</td><td><asp:Literal ID="lt_当年复转军人招生数" runat="server" /></td></tr>
                <tr><td>当年退役士兵招生数</td><td><asp:Literal ID="lt_当年退役士兵招生数" runat="server" /></td></tr>
                <tr><td>学校当年在校生总数</td><td><asp:Literal ID="lt_学校当年在校生总数" runat="server" /></td></tr>
                <tr><td>在校生中的复转军人数</td><td><asp:Literal ID="lt_在校生中的复转军人数" runat="server" /></td></tr>
                <tr><td>在校生中的退役士兵数</td><td><asp:Literal ID="lt_在校生中的退役士兵数" runat="server" /></td></tr>
                <tr><td>学校当年社会培训总数</td><td><asp:Literal ID="lt_学校当年社会培训总数" runat="server" /></td></tr>
                <tr><td>社会培训中的复转军人</td><td><asp:Literal ID="lt_社会培训中的复转军人" runat="server" /></td></tr>
                <tr><td>社会培训中的退役士兵</td><td><asp:Literal ID="lt_社会培训中的退役士兵" runat="server" /></td></tr>
                <tr><td>在校学生的地区户口所在地及民族等情况在校生总数</td><td><asp:Literal ID="lt_在校学生的地区户口所在地及民族等情况在校生总数" runat="server" /></td></tr>
                <tr><td>在校学生的地区户口所在地及民族等情况外省学生数</td><td><asp:Literal ID="lt_在校学生的地区户口所在地及民族等情况外省学生数" runat="server" /></td></tr>
                <tr><td>在校学生的地区户口所在地及民族等情况比例</td><td><asp:Literal ID="lt_在校学生的地区户口所在地及民族等情况比例" runat="server" /></td></tr>
                <tr><td>西部地区学生数</td><td><asp:Literal ID="lt_西部地区学生数" runat="server" /></td></tr>
                <tr><td>西部地区学生数比例</td><td><asp:Literal ID="lt_西部地区学生数比例" runat="server" /></td></tr>
                <tr><td>常住户口所在地为农村的学生数</td><td><asp:Literal ID="lt_常住户口所在地为农村的学生数" runat="server" /></td></tr>
                <tr><td>常住户口所在地为农村的学生数比例</td><td><asp:Literal ID="lt_常住户口所在地为农村的学生数比例" runat="server" /></td></tr>
                <tr><td>贫困地区学生数</td><td><asp:Literal ID="lt_贫困地区学生数" runat="server" /></td></tr>
                <tr><td>贫困地区学生数比例</td><td><asp:Literal ID="lt_贫困地区学生数比例" runat="server" /></td></tr>
                <tr><td>少数民族学生数</td><td><asp:Literal ID="lt_少数民族学生数" runat="server" /></td></tr>
                <tr><td>少数民族学生数比例</td><td><asp:Literal ID="lt_少数民族学生数比例" runat="server" /></td></tr>
                <tr><td>国际学生数</td><td><asp:Literal ID="lt_国际学生数" runat="server" /></td></tr>
                <tr><td>境外学生数</td><td><asp:Literal ID="lt_境外学生数" runat="server" /></td></tr>
                <tr><td>学校职业技能鉴定站为社会鉴定总数</td><td><asp:Literal ID="lt_学校职业技能鉴定站为社会鉴定总数" runat="server" /></td></tr>
                <tr><td>学校获得社会捐赠的总数</td><td><asp:Literal ID="lt_学校获得社会捐赠的总数" runat="server" /></td></tr>
            </table>
        </div>
        <div id="div11" runat="server" style="display:none">
            <h3>适应社会需求能力</h3>
            <table border="1">
                <tr><td>年生均财政拨款水平</td><td><asp:Literal ID="lt_年生均财政拨款水平" runat="server" /></td></tr>
                <tr><td>生均教学仪器设备值</td><td><asp:Literal ID="lt_生均教学仪器设备值" runat="server" /></td></tr>
                <tr><td>生均教学及辅助行政办公用房面积</td><td><asp:Literal ID="lt_生均教学及辅助行政办公用房面积" runat="server" /></td></tr>
                <tr><td>每百名学生拥有教学用终端</td><td><asp:Literal ID="lt_每百名学生拥有教学用终端" runat="server" /></td></tr>
                <tr><td>生均校内实践教学工位数</td><td><asp:Literal ID="lt_生均校内实践教学工位数" runat="server" /></td></tr>
                <tr><td>公式一</td><td><asp:Literal ID="lt_公式一" runat="server" /></td></tr>
                <tr><td>公式二</td><td><asp:Literal ID="lt_公式二" runat="server" /></td></tr>
                <tr><td>公式三</td><td><asp:Literal ID="lt_公式三" runat="server" /></td></tr>
                <tr><td>双师型教师比例</td><td><asp:Literal ID="lt_双师型教师比例" runat="server" /></td></tr>
                <tr><td>A类课程</td><td><asp:Literal ID="lt_A类课程" runat="server" /></td></tr>
                <tr><td>B类课程</td><td><asp:Literal ID="lt_B类课程" runat="server" /></td></tr>
                <tr><td>C类课程</td><td><asp:Literal ID="lt_C类课程" runat="server" /></td></tr>
                <tr><td>总课程数</td><td><asp:Literal ID="lt_总课程数" runat="server" /></td></tr>
                <tr><td>企业订单学生所占比例</td><td><asp:Literal ID="lt_企业订单学生所占比例" runat="server" /></td></tr>
                <tr><td>年支付企业兼职教师课酬</td><td><asp:Literal ID="lt_年支付企业兼职教师课酬" runat="server" /></td></tr>
                <tr><td>企业提供的校内实践教学设备值</td><td><asp:Literal ID="lt_企业提供的校内实践教学设备值" runat="server" /></td></tr>
                <tr><td>专业总数</td><td><asp:Literal ID="lt_专业总数" runat="server" /></td></tr>
                <tr><td>学生人数</td><td><asp:Literal ID="lt_学生人数" runat="server" /></td></tr>
                <tr><td>直接就业率</td><td><asp:Literal ID="lt_直接就业率" runat="server" /></td></tr>
                <tr><td>政府购买服务到款额</td><td><asp:Literal ID="lt_政府购买服务到款额" runat="server" /></td></tr>
                <tr><td>技术服务到款额</td><td><asp:Literal ID="lt_技术服务到款额" runat="server" /></td></tr>
            </table>
        </div>
        <p><asp:Button ID="goBackBtn" runat="server" Text="返回" OnClick="goBackBtn_Click" /></p>
    </form>
</body>
</html>
