<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /></head>
<body><form id="form1" runat="server"><p>欢迎使用本系统。</p></form></body>
</html>
