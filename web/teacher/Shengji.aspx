<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_Shengji" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统升级</title></head>
<body>
    <form id="form1" runat="server">
        <p>升级脚本 (.sql)：<asp:FileUpload ID="fuSql" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="升级" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
