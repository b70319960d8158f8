<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_LookData" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传备份还原</title></head>
<body>
    <form id="form1" runat="server">
        <p>备份文件：<asp:FileUpload ID="BakFile" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="还原" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
