<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_tianbaochaxun" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>填报查询</title></head>
<body>
    <form id="form1" runat="server">
        <p>用户名或姓名 <input type="text" id="txtname" runat="server" />
            <asp:Button ID="btnsearch" runat="server" Text="查询" OnClick="btnsearch_Click" /></p>
    </form>
</body>
</html>
