<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_CreateMoreStu" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>批量生成学生</title></head>
<body>
    <form id="form1" runat="server">
        <p>班级: <asp:Label ID="teamName" runat="server" /></p>
        <p>登录名 stu<asp:TextBox ID="beginCont" runat="server" size="5" /> 至 stu<asp:TextBox ID="sumCont" runat="server" size="5" />
            <asp:Button ID="btnCreate" runat="server" Text="生成" OnClick="btnCreate_Click" /></p>
        <p><asp:Label ID="hit" runat="server" /></p>
        <table border="1">
            <tr><th>登录名</th><th>姓名</th><th>状态</th></tr>
            <asp:Repeater ID="repStudenList" runat="server"><ItemTemplate>
            <tr><td><%# Eval("LoginName") %></td><td><%# Eval("UserName") %></td><td><asp:Label ID="State" runat="server" /></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
    </form>
</body>
</html>
