<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_student_ManagePerson" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>个人信息管理</title></head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidLoginName" runat="server" />
        <asp:HiddenField ID="hidType" runat="server" />
        <p>姓名：<asp:TextBox ID="txtRealname" runat="server" ReadOnly="true" /></p>
        <p>原始密码：<asp:TextBox ID="txtOldPwd" runat="server" TextMode="Password" /></p>
        <p>新密码：<asp:TextBox ID="txtNewPwd" runat="server" TextMode="Password" /></p>
        <p>确认新密码：<asp:TextBox ID="txtConfirmPwd" runat="server" TextMode="Password" /></p>
        <p>密码问题：<asp:TextBox ID="txtQuestion" runat="server" /></p>
        <p>密码答案：<asp:TextBox ID="txtAnswer" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="修改" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
