<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_ResourceCenter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>教学资源</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="AddResource.aspx">添加教学资源</a></p>
        <table border="1">
            <tr><th></th><th>标题</th><th>操作</th></tr>
            <asp:Repeater ID="repResource" runat="server"><ItemTemplate>
            <tr><td><input type="checkbox" name="rid" value='<%# Eval("ResourceID") %>' /></td>
                <td><%# Server.HtmlEncode(Eval("ResourseTitle").ToString()) %></td>
                <td><a href='AddResource.aspx?Rid=<%# Eval("ResourceID") %>&amp;type=View'>查看</a>
                    <a href='AddResource.aspx?Rid=<%# Eval("ResourceID") %>&amp;type=Edit'>修改</a></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <asp:Button ID="btnDel" runat="server" Text="删除所选" OnClick="btnDel_Click" OnClientClick="return confirm('确定删除所选的资源?');" />
    </form>
</body>
</html>
