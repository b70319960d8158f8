<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_bottom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /></head>
<body><form id="form1" runat="server"><p>职业院校人才培养工作状态数据采集</p></form></body>
</html>
