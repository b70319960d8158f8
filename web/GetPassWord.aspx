<%@ Page Language="C#" AutoEventWireup="true" Inherits="GetPassWord" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>找回密码</title></head>
<body>
    <form id="form1" runat="server">
        <p>登录名：<asp:TextBox ID="txtloginname" runat="server" /></p>
        <p>密保问题答案：<asp:TextBox ID="txtAnswer" runat="server" /></p>
        <p><asp:Button ID="btnConfirm" runat="server" Text="确定" OnClick="btnConfirm_Click" />
           <a href="/login.aspx">返回登录</a></p>
        <p><asp:Label ID="ReMsg" runat="server" /></p>
    </form>
</body>
</html>
