<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_index" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= PageTitle %></title></head>
<body style="margin:0">
    <form id="form1" runat="server"><asp:HiddenField ID="hidadmin" runat="server" /></form>
    <iframe name="topFrame" src="/aspx/teacher/top.aspx" style="width:100%;height:60px;border:0"></iframe>
    <iframe name="leftFrame" src="/teacher/left.aspx" style="width:19%;height:640px;border:0;float:left"></iframe>
    <iframe name="mainFrame" src="<%= url %>" style="width:80%;height:640px;border:0"></iframe>
    <iframe name="bottomFrame" src="/aspx/teacher/bottom.aspx" style="width:100%;height:40px;border:0"></iframe>
</body>
</html>
