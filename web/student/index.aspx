<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_student_index" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= SystemTitle %></title></head>
<body style="margin:0">
    <iframe name="topFrame" src="/aspx/student/top.aspx" style="width:100%;height:60px;border:0"></iframe>
    <iframe name="leftFrame" src="/student/Left.aspx" style="width:19%;height:640px;border:0;float:left"></iframe>
    <iframe name="spliterFrame" src="/student/spliter.aspx" style="width:1%;height:640px;border:0;float:left"></iframe>
    <iframe name="mainFrame" src="/aspx/student/middle.aspx" style="width:79%;height:640px;border:0"></iframe>
    <iframe name="bottomFrame" src="/aspx/student/bottom.aspx" style="width:100%;height:40px;border:0"></iframe>
</body>
</html>
