<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_usermanagerinfo_edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>人员基本情况</title></head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="ID" value="<%= foreid %>" />
        <table>
            <tr><td>所属系部</td><td><asp:DropDownList ID="ddl_bumen" runat="server" /></td></tr>
            <tr><td>教工号</td><td><input type="text" id="jiaogonghao" runat="server" /></td></tr>
            <tr><td>姓名</td><td><input type="text" id="xingming" runat="server" /></td></tr>
            <tr><td>性别</td><td><label><input type="radio" name="sex" value="男" <%= sex != "女" ? "checked" : "" %> /> 男</label>
                <label><input type="radio" name="sex" value="女" <%= sex == "女" ? "checked" : "" %> /> 女</label></td></tr>
            <tr><td>出生年月(如 19800101)</td><td><input type="text" id="chushengnianyue" runat="server" /></td></tr>
            <tr><td>民族</td><td><asp:DropDownList ID="ddl_minzu" runat="server" /></td></tr>
            <tr><td>学历</td><td><asp:DropDownList ID="ddl_xueli" runat="server" /></td></tr>
            <tr><td>学位</td><td><asp:DropDownList ID="ddl_xuewei" runat="server" /></td></tr>
            <tr><td>专业技术职务等级</td><td><asp:DropDownList ID="ddl_dengji" runat="server" /></td></tr>
            <tr><td>专业技术职务名称</td><td><input type="text" id="mingcheng" runat="server" /></td></tr>
            <tr><td>行政所属专业(主要)</td><td><asp:DropDownList ID="ddldm1" runat="server" /></td></tr>
            <tr><td>行政所属专业(次要)</td><td><asp:DropDownList ID="ddldm2" runat="server" /></td></tr>
            <tr><td>行政所属专业(其他)</td><td><asp:DropDownList ID="ddldm3" runat="server" /></td></tr>
        </table>
        <input type="button" value="保存" onclick="save()" /> <a href="usermanagerinfo.aspx">返回</a>
    </form>
    <script type="text/javascript">
        function v(id) { var e = document.getElementById(id); return e ? e.value : ''; }
        function text(id) { var e = document.getElementById(id); return e && e.selectedIndex >= 0 ? e.options[e.selectedIndex].text : ''; }
        // 保存: 以 AJAX 提交到本页, 返回 1 新增, 2 修改, 其他为错误信息
        function save() {
            var sex = document.querySelector('input[name=sex]:checked');
            var f = { ID: v('ID'), bumen: v('ddl_bumen'), jiaogonghao: v('jiaogonghao'), xingming: v('xingming'), sex: sex ? sex.value : '',
                chushengnianyue: v('chushengnianyue'), minzu: v('ddl_minzu'), xueli: v('ddl_xueli'), xuewei: v('ddl_xuewei'), dengji: v('ddl_dengji'),
                mingcheng: v('mingcheng'), ddldm1: v('ddldm1'), ddlmc1: text('ddldm1'), ddldm2: v('ddldm2'), ddlmc2: text('ddldm2'), ddldm3: v('ddldm3'), ddlmc3: text('ddldm3') };
            var data = [];
            for (var k in f) data.push(k + '=' + encodeURIComponent(f[k]));
            var x = new XMLHttpRequest();
            x.open('POST', 'usermanagerinfo_edit.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
            x.onload = function () {
                if (x.responseText == '1' || x.responseText == '2') { alert('保存成功'); window.location.href = 'usermanagerinfo.aspx'; }
                else alert(x.responseText);
            };
            x.send(data.join('&'));
        }
    </script>
</body>
</html>
