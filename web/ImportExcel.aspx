<%@ Page Language="C#" AutoEventWireup="true" Inherits="ImportExcel" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入</title></head>
<body>
    <form id="form1" runat="server">
        <p>更新包 (.zip, 解压到网站目录)：<asp:FileUpload ID="FileUpload1" runat="server" />
            <asp:Button ID="ImportBtn" runat="server" Text="导入" OnClick="ImportBtn_Click1" /></p>
        <p><asp:Button ID="DownTemplateBtn" runat="server" Text="下载模板" OnClick="DownTemplateBtn_Click" /></p>
        <p>SQL 脚本 (.sql)：<asp:FileUpload ID="fuSql" runat="server" />
            <asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" /></p>
    </form>
</body>
</html>
