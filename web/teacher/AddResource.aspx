<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_AddResource" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>资料</title></head>
<body>
    <form id="form1" runat="server">
        <p>权限：<asp:DropDownList ID="DrpPermission" runat="server" /></p>
        <p>类型：<asp:DropDownList ID="DrpResourseType" runat="server" /></p>
        <p>标题：<asp:TextBox ID="txtResourseTitle" runat="server" /></p>
        <p>内容：<textarea id="resourceContent" runat="server" rows="10" cols="60"></textarea></p>
        <p><asp:Button ID="btnAdd" runat="server" Text="添加" CommandName="Add" OnClick="btnAdd_Click" /></p>
    </form>
</body>
</html>
