<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_StudentInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学生信息</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>登录名</td><td><asp:TextBox ID="txtLoginId" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>姓名</td><td><asp:TextBox ID="txtRealname" runat="server" /></td></tr>
            <tr><td>学号</td><td><asp:TextBox ID="txtSchoolNo" runat="server" /></td></tr>
            <tr><td>类型</td><td><asp:DropDownList ID="ddlUserType" runat="server">
                <asp:ListItem Value="1">学生</asp:ListItem>
                <asp:ListItem Value="2">教师</asp:ListItem>
                <asp:ListItem Value="3">管理员</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>状态</td><td><asp:DropDownList ID="ddlUserState" runat="server">
                <asp:ListItem Value="1">未激活</asp:ListItem>
                <asp:ListItem Value="2">激活</asp:ListItem>
                <asp:ListItem Value="3">冻结</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>班级</td><td><asp:DropDownList ID="ddlAllTeam" runat="server" /></td></tr>
        </table>
        <asp:HiddenField ID="hidLoginname" runat="server" />
        <asp:HiddenField ID="hidPwd" runat="server" />
        <asp:HiddenField ID="hidTeam" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="重置密码" OnClick="btnReset_Click" />
        <a href='stulist.aspx?teamId=<%= hidTeam.Value %>'>返回</a>
    </form>
</body>
</html>
