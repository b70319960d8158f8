<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_OtherSchoolData" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>服务器备份还原</title></head>
<body>
    <form id="form1" runat="server">
        <p>备份文件：<asp:TextBox ID="txtServerFilePath" runat="server" Width="400" />
            <asp:Button ID="SaveBtn" runat="server" Text="还原" OnClick="SaveBtn_Click" OnClientClick="return confirm('用此备份还原数据库?');" /></p>
        <ul id="tree"></ul>
    </form>
    <script type="text/javascript">
        // 服务器的磁盘、目录与 .bak 文件; 点目录展开, 点文件选中
        function load(id, ul) {
            var x = new XMLHttpRequest();
            x.open('GET', 'OtherSchoolData.aspx?otherParam=getServerDrive' + (id ? '&lv=1&id=' + encodeURIComponent(id) : ''), false);
            x.send();
            var nodes = eval('(' + x.responseText + ')');
            ul.innerHTML = '';
            for (var i = 0; i < nodes.length; i++) (function (n) {
                var li = document.createElement('li'), a = document.createElement('a'), sub = document.createElement('ul');
                a.href = '#';
                a.appendChild(document.createTextNode(n.name));
                a.onclick = function () { if (n.isParent) load(n.id, sub); else document.getElementById('txtServerFilePath').value = n.id; return false; };
                li.appendChild(a); li.appendChild(sub); ul.appendChild(li);
            })(nodes[i]);
        }
        load('', document.getElementById('tree'));
    </script>
</body>
</html>
