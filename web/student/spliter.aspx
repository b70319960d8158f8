<%@ Page Language="C#" AutoEventWireup="true" Inherits="student_spliter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /></head>
<body style="margin:0;background:#ccc"></body>
</html>
