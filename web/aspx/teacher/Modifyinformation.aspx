<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_Modifyinformation" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>个人信息管理</title>
    <script type="text/javascript">function SaveCallBack() { window.location.href = window.location.href; }</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidLoginName" runat="server" />
        <asp:HiddenField ID="hidType" runat="server" />
        <p>原始密码：<input type="password" id="oldpwd" runat="server" /></p>
        <p>新密码：<input type="password" id="newpwd" runat="server" /></p>
        <p>确认新密码：<input type="password" id="suerpwd" runat="server" /></p>
        <p>密码问题：<asp:TextBox ID="txtQuestion" runat="server" /></p>
        <p>密码答案：<asp:TextBox ID="txtAnswer" runat="server" /></p>
        <p><asp:Button ID="subpwd" runat="server" Text="修改" OnClick="subpwd_Click" /></p>
    </form>
</body>
</html>
