<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_menu" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>基础数据</title></head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="isNewWindow" runat="server" />
        <h3>基础数据维护</h3>
        <ol>
            <li><a href="/teacher/SchoolInfo_Manager.aspx?type=0">学校代码维护</a></li>
            <li><a href="/teacher/DA_TwoDepartment.aspx">二级院系</a></li>
            <li><a href="/teacher/DA_BaseInfoManeger.aspx?type=6">部门信息维护</a></li>
            <li><a href="/teacher/DA_BaseInfoManeger_Batch.aspx?type=4&amp;status=0">采集人员信息维护</a></li>
            <li><a href="/teacher/DA_BaseInfoManeger_Batch.aspx?type=4&amp;status=1">审核人员信息维护</a></li>
            <li><a href="/teacher/DA_BaseInfoManeger.aspx?type=1">专业信息维护</a></li>
            <li><a href="/teacher/DA_BaseInfoManeger.aspx?type=5">学生信息维护</a></li>
            <li><a href="/teacher/DA_BaseInfoManeger.aspx?type=3">课程代码维护</a> (<a href="/teacher/LessionManager.aspx">课程管理</a>)</li>
            <li><a href="/teacher/DA_BaseInfoManeger.aspx?type=2">专业方向维护</a></li>
            <li><a href="/teacher/DA_BaseInfoManeger.aspx?type=7">基地信息维护</a></li>
            <li><a href="/teacher/zhuanyeku_list.aspx?type=2015_专业库表">专业库</a></li>
            <li><a href="/teacher/DataLock.aspx">数据采集开关</a> <a href="/teacher/datatime.aspx">日期的起止时间</a></li>
        </ol>
        <div id="check"></div>
    </form>
    <script type="text/javascript">
        // t=3 时服务器输出 num: 各项基础数据是否已有数据
        if (typeof num != 'undefined') {
            var items = [['school', '学校代码'], ['role', '角色'], ['part', '部门代码'], ['userinfo', '采集人员'], ['userShenhe', '审核人员'],
                ['disinfo', '专业'], ['disCodeInfo', '专业方向'], ['lessInfo', '课程'], ['classInfo', '学生'], ['baseInfo', '基地']];
            var h = '<h4>基础数据检查</h4><ul>';
            for (var i = 0; i < items.length; i++) h += '<li>' + items[i][1] + '：' + (num[items[i][0]] == 'True' ? '已维护' : '未维护') + '</li>';
            document.getElementById('check').innerHTML = h + '</ul>';
        }
    </script>
</body>
</html>
