<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_AddTeacher" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加采集人员</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>登录名</td><td><asp:TextBox ID="txtLoginId" runat="server" /></td></tr>
            <tr><td>真实姓名</td><td><asp:TextBox ID="txtRealname" runat="server" /></td></tr>
            <tr><td>类型</td><td><asp:RadioButtonList ID="txtUserType" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="2" Selected="True">部门专人</asp:ListItem>
                <asp:ListItem Value="4">总部专人</asp:ListItem>
                <asp:ListItem Value="5">超级管理员</asp:ListItem>
            </asp:RadioButtonList></td></tr>
            <tr><td>工作机构</td><td><asp:DropDownList ID="ddl_jg" runat="server" /></td></tr>
            <tr><td>二级部门院系</td><td><asp:DropDownList ID="ddl_erjiyuanxi" runat="server" /></td></tr>
            <tr><td>状态</td><td><asp:DropDownList ID="ddlUserState" runat="server">
                <asp:ListItem Value="1">未激活</asp:ListItem>
                <asp:ListItem Value="2" Selected="True">激活</asp:ListItem>
                <asp:ListItem Value="3">冻结</asp:ListItem>
            </asp:DropDownList></td></tr>
        </table>
        <p>默认密码: 123123</p>
        <asp:HiddenField ID="hidLoginName" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Button ID="btnClose" runat="server" Text="关闭" OnClick="btnClose_Click" />
    </form>
    <script type="text/javascript">
        function SaveCallBack() { window.location.href = 'AddTeacher.aspx'; }
    </script>
</body>
</html>
