<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_usermanagerinfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>人员基本情况</title></head>
<body>
    <form id="form1" runat="server">
        <p><input type="text" id="searchname" /> <input type="button" value="查询" onclick="getList(1)" />
            <a href="usermanagerinfo_edit.aspx">添加</a> <a href="importuserinfo.aspx">导入</a>
            <asp:Button ID="btnUpload" runat="server" Text="下载模板" OnClick="btnUpload_Click" />
            <asp:Button ID="btnImport" runat="server" Text="导出" OnClick="btnImport_Click" />
            <input type="button" value="全部删除" onclick="if (confirm('确定删除全部人员?')) post('flag=deleteall', function () { getList(1); })" /></p>
        <table border="1">
            <thead><tr><th>所属系部</th><th>教工号</th><th>姓名</th><th>性别</th><th>出生年月</th><th>专业技术职务等级</th><th>操作</th></tr></thead>
            <tbody id="list">
            <asp:Repeater ID="rplist" runat="server"><ItemTemplate>
            <tr><td><%# Eval("所属系部") %></td><td><%# Eval("教工号") %></td><td><%# Eval("姓名") %></td><td><%# Eval("性别") %></td><td><%# Eval("出生年月") %></td><td><%# Eval("专业技术职务等级") %></td>
                <td><a href='usermanagerinfo_edit.aspx?id=<%# Eval("ID") %>'>编辑</a> <a href="javascript:del('<%# Eval("ID") %>')">删除</a></td></tr>
            </ItemTemplate></asp:Repeater>
            </tbody>
        </table>
        <p><input type="button" value="上一页" onclick="if (page > 1) getList(page - 1)" /> 第<span id="page">1</span>页 <input type="button" value="下一页" onclick="getList(page + 1)" /></p>
    </form>
    <script type="text/javascript">
        var page = 1;
        function post(data, done) {
            var x = new XMLHttpRequest();
            x.open('POST', 'usermanagerinfo.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
            x.onload = function () { done(x.responseText); };
            x.send(data);
        }
        function text(s) { return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;'); }
        function getList(p) {
            post('flag=getlist&pageindex=' + p + '&searchname=' + encodeURIComponent(document.getElementById('searchname').value), function (r) {
                var rows = JSON.parse(r), h = '';
                if (rows.length == 0 && p > 1) return;
                for (var i = 0; i < rows.length; i++) {
                    var d = rows[i];
                    h += '<tr><td>' + text(d['所属系部']) + '</td><td>' + text(d['教工号']) + '</td><td>' + text(d['姓名']) + '</td><td>' + text(d['性别']) + '</td><td>' + text(d['出生年月'])
                        + '</td><td>' + text(d['专业技术职务等级']) + '</td><td><a href="usermanagerinfo_edit.aspx?id=' + d.ID + '">编辑</a> <a href="javascript:del(\'' + d.ID + '\')">删除</a></td></tr>';
                }
                document.getElementById('list').innerHTML = h;
                page = p;
                document.getElementById('page').innerHTML = p;
            });
        }
        function del(id) { if (confirm('确定删除?')) post('flag=delete&foreignid=' + id, function () { getList(page); }); }
    </script>
</body>
</html>
