<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_top" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= SystemTitle %></title></head>
<body>
    <form id="form1" runat="server">
        <b><%= SystemTitle %></b>
        <asp:Label ID="labUserName" runat="server" />
        <a href="/teacher/index.aspx" target="_top">首页</a>
        <ul><%= menuHtml %></ul>
        <a href="/LoginOut.aspx" target="_top">退出</a>
    </form>
</body>
</html>
