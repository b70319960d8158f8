<%@ Page Language="C#" AutoEventWireup="true" Inherits="Failure" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>出错了</title></head>
<body>
    <form id="form1" runat="server">
        <p>操作失败，系统出现错误。请<a href="/login.aspx" target="_top">返回首页</a>。</p>
    </form>
</body>
</html>
