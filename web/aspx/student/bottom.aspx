<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_student_bottom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /></head>
<body><form id="form1" runat="server"><p><%= SystemTitle %></p></form></body>
</html>
