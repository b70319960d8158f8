<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_AddShareFile" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传共享文件</title></head>
<body>
    <form id="form1" runat="server">
        <p>标题：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>附件：<asp:FileUpload ID="FileUpload1" runat="server" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="上传" OnClick="btnSave_Click" />
           <asp:Button ID="btnClose" runat="server" Text="关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
