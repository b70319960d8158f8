<%@ Page Language="C#" AutoEventWireup="true" Inherits="banben" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>版本记录</title></head>
<body>
    <form id="form1" runat="server">
        <table border="1">
            <tr><th>数据库版本</th><th>网站版本</th><th>更新内容</th><th>更新日期</th></tr>
            <asp:Repeater ID="rplist" runat="server"><ItemTemplate>
            <tr><td><%# Eval("version") %></td><td><%# Eval("webversion") %></td><td><%# Eval("更新内容") %></td><td><%# Eval("更新日期", "{0:yyyy-MM-dd}") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
    </form>
</body>
</html>
