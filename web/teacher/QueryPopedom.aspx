<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_QueryPopedom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>权限查询</title></head>
<body>
    <form id="form1" runat="server">
        <asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Value="1" Selected="True">按人员(姓名或登录名)</asp:ListItem>
            <asp:ListItem Value="2">按表单(编号或名称)</asp:ListItem>
        </asp:RadioButtonList>
        <asp:TextBox ID="txtSeachUserName" runat="server" />
        <asp:Button ID="SeachUserBtn" runat="server" Text="查询" OnClick="SeachUserBtn_Click" />
        <asp:GridView ID="GridView1" runat="server" EmptyDataText="没有符合条件的权限" />
    </form>
</body>
</html>
