<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_datatime" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>采集时间段</title></head>
<body>
    <form id="form1" runat="server">
        <h3>日期的起止时间</h3>
        <table border="1">
            <tr><th>日期格式</th><th>开始时间</th><th>结束时间</th><th>操作</th></tr>
            <asp:Repeater ID="rplist" runat="server"><ItemTemplate>
            <tr><td><%# Eval("名称") %></td><td><%# Eval("statrtime") %></td><td><%# Eval("endtime") %></td>
                <td><a href="editdatetime.aspx?id=<%# Eval("ID") %>">修改</a></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
    </form>
</body>
</html>
