<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_TeacherInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>人员信息维护</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>登录名</td><td><asp:TextBox ID="txtLoginId" runat="server" ReadOnly="true" /></td></tr>
            <tr><td>真实姓名</td><td><asp:TextBox ID="txtRealname" runat="server" /></td></tr>
            <tr><td>类型</td><td><asp:Literal ID="ltUserType" runat="server" /></td></tr>
            <tr id="level" runat="server"><td>审核级别</td><td><asp:RadioButtonList ID="rbtAuditLevel" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbtAuditLevel_SelectedIndexChanged">
                <asp:ListItem Value="0">无审核权限</asp:ListItem>
                <asp:ListItem Value="1">一级审核</asp:ListItem>
                <asp:ListItem Value="2">二级审核</asp:ListItem>
            </asp:RadioButtonList></td></tr>
            <tr id="yiji" runat="server"><td>角色</td><td><asp:DropDownList ID="ddl_jg" runat="server" AppendDataBoundItems="true">
                <asp:ListItem Value="">--请选择--</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr id="erji" runat="server"><td>二级部门院系</td><td><asp:DropDownList ID="ddl_erjiyuanxi" runat="server" AppendDataBoundItems="true">
                <asp:ListItem Value="">--请选择--</asp:ListItem>
            </asp:DropDownList></td></tr>
            <tr><td>状态</td><td><asp:DropDownList ID="ddlUserState" runat="server">
                <asp:ListItem Value="1">未激活</asp:ListItem>
                <asp:ListItem Value="2">激活</asp:ListItem>
                <asp:ListItem Value="3">冻结</asp:ListItem>
            </asp:DropDownList></td></tr>
        </table>
        <asp:HiddenField ID="hidLoginName" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="重置密码" OnClick="btnReset_Click" OnClientClick="return confirm('确定把密码重置为123456?');" />
        <a href="TeacherList.aspx?status=<%= statushtml %>">返回</a>
    </form>
    <script type="text/javascript">
        function SaveCallBack() { window.location.href = 'TeacherList.aspx?status=<%= statushtml %>'; }
    </script>
</body>
</html>
