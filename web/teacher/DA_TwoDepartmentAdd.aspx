<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DA_TwoDepartmentAdd" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>二级院系</title></head>
<body>
    <form id="form1" runat="server">
        <h3>二级院系</h3>
        <p><asp:Label ID="lab_TxtID" runat="server" Text="二级代码" />：<asp:TextBox ID="txtID" runat="server" /></p>
        <p><asp:Label ID="lab_TxtName" runat="server" Text="二级院系" />：<asp:TextBox ID="txtName" runat="server" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
           <asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
           <a href="DA_TwoDepartment.aspx">返回</a></p>
    </form>
</body>
</html>
