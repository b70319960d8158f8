<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_AddUserRole" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分配角色人员</title></head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="hidRoleId" runat="server" />
        <p><a href="Authority.aspx">返回角色列表</a></p>
        <div id="tree"></div>
    </form>
    <script type="text/javascript">
        var zNodes = <%= zNodes %>;
        var roleId = document.getElementById('hidRoleId').value;
        // 勾选或取消人员(院系为其全部人员)后在本页保存: dataID = true|false@用户ID,用户ID
        function save(checked, ids) {
            var x = new XMLHttpRequest();
            x.open('GET', 'AddUserRole.aspx?RoleID=' + roleId + '&dataID=' + checked + '@' + ids.join(','), true);
            x.send();
        }
        var h = '', dep = null, users = {};
        for (var i = 0; i < zNodes.length; i++) {
            var n = zNodes[i];
            if (!n.open) { dep = n.id; users[dep] = []; h += '<div><label><input type="checkbox" data-dep="' + dep + '"' + (n.checked ? ' checked' : '') + ' /> ' + n.name.replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</label></div>'; }
            else { users[n.pId].push(n.id); h += '<div style="margin-left:2em"><label><input type="checkbox" data-user="' + n.id + '" data-pid="' + n.pId + '"' + (n.checked ? ' checked' : '') + ' /> ' + n.name.replace(/&/g, '&amp;').replace(/</g, '&lt;') + '</label></div>'; }
        }
        document.getElementById('tree').innerHTML = h;
        var boxes = document.getElementById('tree').getElementsByTagName('input');
        for (var i = 0; i < boxes.length; i++) boxes[i].onclick = function () {
            var d = this.getAttribute('data-dep');
            if (d) {
                for (var j = 0; j < boxes.length; j++) if (boxes[j].getAttribute('data-pid') == d) boxes[j].checked = this.checked;
                save(this.checked, users[d]);
            } else save(this.checked, [this.getAttribute('data-user')]);
        };
    </script>
</body>
</html>
