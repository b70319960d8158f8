<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_left" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>菜单</title></head>
<body>
    <form id="form1" runat="server">
        <div id="txt_1" runat="server">
            <h4>系统管理</h4>
            <ul>
                <li><a href="/teacher/NesList.aspx" target="mainFrame">公告管理</a></li>
                <li><a href="/aspx/teacher/middle.aspx" target="mainFrame">添加公告</a></li>
                <li><a href="/admin/AddShareFiles.aspx" target="mainFrame">共享文件</a></li>
                <li><a href="/admin/AddShareFile.aspx" target="mainFrame">上传共享文件</a></li>
                <li><a href="/teacher/AddResource.aspx" target="mainFrame">添加教学资源</a></li>
                <li><a href="/teacher/ResourceCenter.aspx" target="mainFrame">教学资源</a></li>
                <li><a href="/exportword.aspx" target="mainFrame">数据分析报告</a></li>
                <li><a href="/aspx/teacher/TeamInfo.aspx" target="mainFrame">班级信息</a></li>
                <li><a href="/aspx/teacher/Modifyinformation.aspx" target="mainFrame">个人信息管理</a></li>
                <li><a href="/teacher/menu.aspx?t=3" target="mainFrame">基础数据</a></li>
                <li><a href="/teacher/SchoolInfo_Manager.aspx" target="mainFrame">学校代码及采集年度</a></li>
                <li><a href="/teacher/DataLock.aspx" target="mainFrame">数据采集开关</a></li>
                <li><a href="/teacher/datatime.aspx" target="mainFrame">日期的起止时间</a></li>
                <li><a href="/teacher/DataManagerIndex.aspx" target="mainFrame">数据管理</a></li>
                <li><a href="/teacher/DataManager.aspx" target="mainFrame">数据备份与还原</a></li>
                <li><a href="/teacher/LookData.aspx" target="mainFrame">上传备份还原</a></li>
                <li><a href="/teacher/OtherSchoolData.aspx" target="mainFrame">服务器备份还原</a></li>
                <li><a href="/teacher/Shengji.aspx" target="mainFrame">系统升级</a></li>
                <li><a href="/teacher/menu.aspx?t=2" target="mainFrame">导出Excel</a></li>
                <li><a href="/teacher/menu.aspx?t=1" target="mainFrame">导入更新包与SQL脚本</a></li>
                <li><a href="/SQLSummary.aspx" target="mainFrame">数据汇总</a></li>
                <li><a href="/aspx/admin/SystemInit.aspx" target="mainFrame">系统初始化</a></li>
                <li><a href="/admin/AddTeacher.aspx" target="mainFrame">添加采集人员</a></li>
                <li><a href="/admin/AddAuditUser.aspx" target="mainFrame">添加审核人员</a></li>
                <li><a href="/teacher/ImportSHUser.aspx" target="mainFrame">导入审核人员</a></li>
                <li><a href="/admin/Authority.aspx" target="mainFrame">角色管理</a></li>
                <li><a href="/teacher/AdmeasurePurview.aspx" target="mainFrame">分配审核权限</a></li>
                <li><a href="/teacher/QueryPopedom.aspx" target="mainFrame">权限查询</a></li>
                <li><a href="/teacher/usermanagerinfo.aspx" target="mainFrame">人员基本情况</a></li>
                <li><a href="/aspx/teacher/ManageForTeam.aspx" target="mainFrame">班级管理</a></li>
                <li><a href="/teacher/Data_Search.aspx" target="mainFrame">数据填报情况</a></li>
                <li><a href="/teacher/tianbaochaxun.aspx" target="mainFrame">填报查询</a></li>
                <li><a href="/teacher/anlifxi.aspx?anli=1" target="mainFrame">案例分析</a></li>
                <li><a href="/teacher/relationaldata.aspx" target="mainFrame">数据关系</a></li>
                <li><a href="/teacher/datadetection.aspx" target="mainFrame">数据检测</a></li>
                <li><a href="/teacher/notbaseinfo.aspx" target="mainFrame">与基础数据不符的数据</a></li>
                <li><a href="/jiance1.aspx" target="mainFrame">教工号与基础数据不相符</a></li>
                <li><a href="/teacher/coursesettingtable.aspx" target="mainFrame">课程设置表未填课程</a></li>
                <li><a href="/teacher/nolessioncheck.aspx" target="mainFrame">授课信息表未开课程</a></li>
                <li><a href="/teacher/CountSql.aspx" target="mainFrame">统计SQL</a></li>
                <li><a href="/teacher/FormsManage.aspx" target="mainFrame">表单管理</a></li>
            </ul>
        </div>
        <div id="txt_2" runat="server">
            <h4>常用功能</h4>
            <ul>
                <li><a href="/aspx/teacher/Modifyinformation.aspx" target="mainFrame">个人信息管理</a></li>
                <li><a href="/aspx/teacher/ManageForTeam.aspx" target="mainFrame">我的班级</a></li>
            </ul>
            <div id="dataauting" runat="server">
                <h4>数据审核</h4>
                <ul>
                    <li><a href="/teacher/Data_Search.aspx" target="mainFrame">数据审核</a></li>
                </ul>
            </div>
        </div>
        <div id="shujuguanli" runat="server">
            <h4>数据管理</h4>
        </div>
        <div id="tianbao" runat="server">
            <h4>数据填报</h4>
            <div><asp:Literal ID="Menu" runat="server" /></div>
            <asp:Literal ID="Literal1" runat="server" Visible="false" Text="没有可填报的表单" />
            <div id="Tbao" runat="server" style="display:none"><div id="tree"></div></div>
        </div>
    </form>
    <script type="text/javascript">
        // 将服务器输出的 zNodes (表单分类及其表单) 显示为链接列表
        if (typeof zNodes != 'undefined') {
            var h = '';
            for (var i = 0; i < zNodes.length; i++) {
                h += '<div>' + zNodes[i].name + '<ul>';
                var c = zNodes[i].children || [];
                for (var j = 0; j < c.length; j++) h += '<li><a href="' + c[j].url + '" target="' + c[j].target + '">' + c[j].name + '</a></li>';
                h += '</ul></div>';
            }
            document.getElementById('tree').innerHTML = h;
        }
    </script>
</body>
</html>
