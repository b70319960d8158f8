<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_NesList" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统公告</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="/aspx/teacher/middle.aspx">添加公告</a></p>
        <table border="1">
            <tr><th>标题</th><th>发布时间</th><th>操作</th></tr>
            <asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
            <tr><td><a href="/Content.aspx?ID=<%# Eval("ID") %>" target="_blank"><%# Eval("title") %></a></td>
                <td><%# Eval("AddDate", "{0:yyyy-MM-dd}") %></td>
                <td><a href="/aspx/teacher/middle.aspx?ID=<%# Eval("ID") %>">编辑</a>
                    <asp:LinkButton ID="LinkButton1" runat="server" CommandArgument='<%# Eval("ID") %>' OnClick="LinkButton1_Click" OnClientClick="return confirm('确定删除?');">删除</asp:LinkButton></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
    </form>
</body>
</html>
