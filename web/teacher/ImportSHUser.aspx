<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_ImportSHUser" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入审核人员</title></head>
<body>
    <form id="form1" runat="server">
        <p>Excel(.xls) 第一行为列名, 各列依次为: 登录名, 姓名, 审核级别(1 一级审核, 2 二级审核), 角色名称(一级审核), 二级部门院系(二级审核). 默认密码 123123.</p>
        <asp:FileUpload ID="fu_Files" runat="server" />
        <asp:Button ID="btnSave" runat="server" Text="导入" OnClick="btnSave_Click" />
    </form>
</body>
</html>
