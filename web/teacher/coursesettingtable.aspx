<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_coursesettingtable" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课程设置表未填课程</title></head>
<body>
    <form id="form1" runat="server">
        <h3>课程设置表未填课程</h3>
        <p><asp:Button ID="btnUpload" runat="server" Text="导出Excel" OnClick="btnUpload_Click" /></p>
        <%= htmlvalue %>
        <div id="zwsj" runat="server">暂无数据</div>
    </form>
</body>
</html>
