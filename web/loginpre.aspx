<%@ Page Language="C#" AutoEventWireup="true" Inherits="loginpre" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>请登录</title></head>
<body>
    <form id="form1" runat="server">
        <p>您尚未登录或登录已超时，请<a href="/login.aspx" target="_top">重新登录</a>。</p>
    </form>
</body>
</html>
