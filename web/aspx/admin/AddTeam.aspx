<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_admin_AddTeam" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加班级</title></head>
<body>
    <form id="form1" runat="server">
        <p>班级名称 <asp:TextBox ID="txtTeamName" runat="server" /></p>
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Button ID="btnBack" runat="server" Text="返回" OnClick="btnBack_Click" />
    </form>
</body>
</html>
