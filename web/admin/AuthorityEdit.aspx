<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_AuthorityEdit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>编辑角色</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>角色名称</td><td><asp:TextBox ID="txtRole" runat="server" /></td></tr>
            <tr><td>角色职责描述</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:HiddenField ID="txtRoleIDList" runat="server" />
        <table border="1" id="forms">
            <tr><th>选择</th><th>编号</th><th>表单</th><th></th></tr>
            <asp:Repeater ID="repForm" runat="server"><ItemTemplate>
            <tr class='<%# Eval("class") %>' data-sign='<%# Eval("Sign") %>'>
                <td><input type="checkbox" name="formId" value='<%# Eval("ID") %>' onclick="pickForms()" /></td>
                <td><%# Eval("编号") %></td><td><%# Eval("软件显示表单名称") %></td>
                <td <%# Eval("img") %> onclick="<%# Eval("click") %>"><%# Eval("open") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
    </form>
    <script type="text/javascript">
        var hid = document.getElementById('txtRoleIDList');
        var boxes = document.getElementsByName('formId');
        var ids = ',' + hid.value + ',';
        for (var i = 0; i < boxes.length; i++) boxes[i].checked = ids.indexOf(',' + boxes[i].value + ',') >= 0;
        // 所选表单的 ID 以逗号分隔存入 txtRoleIDList
        function pickForms() {
            var v = [];
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) v.push(boxes[i].value);
            hid.value = v.join(',');
        }
        // 展开或收起以 sign 开头的下级表单
        function trShow(sign) {
            var rows = document.getElementById('forms').rows;
            for (var i = 0; i < rows.length; i++) {
                var s = rows[i].getAttribute('data-sign') || '';
                if (s != sign && s.indexOf(sign + '-') == 0) rows[i].style.display = rows[i].style.display == 'none' ? '' : 'none';
            }
        }
        function back() { window.location.href = 'Authority.aspx'; }
    </script>
</body>
</html>
