<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_QueryTeacher" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>填报查询</title></head>
<body>
    <form id="form1" runat="server">
        <p><input type="text" id="txtSeachUserName" runat="server" value="完整用户名/姓名" onfocus="if (this.value == '完整用户名/姓名') this.value = '';" />
            <asp:Button ID="SeachUserBtn" runat="server" Text="查询" OnClick="SeachUserBtn_Click" /></p>
        <asp:Literal ID="tableContainer" runat="server" />
    </form>
</body>
</html>
