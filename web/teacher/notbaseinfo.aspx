<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_notbaseinfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>与基础数据不符的数据</title></head>
<body>
    <form id="form1" runat="server">
        <h3>与基础数据不符的数据</h3>
        <asp:Literal ID="tableContainer" runat="server" />
    </form>
</body>
</html>
