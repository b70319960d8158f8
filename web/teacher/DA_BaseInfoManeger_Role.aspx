<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DA_BaseInfoManeger_Role" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>角色批量维护</title></head>
<body>
    <form id="form1" runat="server">
        <p><asp:HyperLink ID="hl_Template" runat="server" />
            <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">导出当前角色</asp:LinkButton>
            <a href="../admin/Authority.aspx">返回角色管理</a></p>
        <p>角色编号为空的行新增角色, 有角色编号的行修改该角色; 编辑权限为表单编号, 以"、"分隔.</p>
        <asp:FileUpload ID="fu_Files" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="导入" OnClick="btnSave_Click" />
        <asp:Button ID="btnClearData" runat="server" Text="清空角色" OnClick="btnClearData_Click" OnClientClick="return confirm('确定删除全部角色?');" />
    </form>
</body>
</html>
