<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_transfer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>正在加载</title></head>
<body>
    <% if (url != "") { %>
    <p>正在加载数据, 请稍候……</p>
    <p><a href="<%= url %>">数据列表</a> <a href="<%= urlerrordata %>">错误数据</a></p>
    <script type="text/javascript">window.onload = function () { location.href = '<%= url %>'; };</script>
    <% } else { %>
    <p>缺少表单、年度或页码</p>
    <% } %>
</body>
</html>
