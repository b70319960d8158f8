<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_middle" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= titlehtml %></title></head>
<body>
    <form id="form1" runat="server">
        <h3><%= titlehtml %></h3>
        <p>标题：<asp:TextBox ID="tbTitle" runat="server" Width="400" /></p>
        <p>内容：<asp:TextBox ID="content2" runat="server" TextMode="MultiLine" Rows="12" Columns="80" /></p>
        <p><asp:Button ID="SaveBtn" runat="server" Text="保存" OnClick="SaveBtn_Click" /> <a href="/teacher/NesList.aspx">返回</a></p>
    </form>
    <script type="text/javascript">function SaveCallBack() { window.location.href = '/teacher/NesList.aspx'; }</script>
</body>
</html>
