<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_relationaldata" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据关系</title></head>
<body>
    <form id="form1" runat="server">
        <h3>数据关系</h3>
        <%= html %>
        <%= html2 %>
        <%= html3 %>
    </form>
</body>
</html>
