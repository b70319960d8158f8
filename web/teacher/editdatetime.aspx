<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_editdatetime" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>修改时间段</title>
    <script type="text/javascript">function SaveCallBack() { window.location.href = 'datatime.aspx'; }</script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>修改时间段 <%= sign %></h3>
        <p>开始时间：<asp:TextBox ID="statrtime" runat="server" /></p>
        <p>结束时间：<asp:TextBox ID="endtime" runat="server" /></p>
        <p><asp:Button ID="btnedit" runat="server" Text="修改" OnClick="btnedit_Click" /> <a href="datatime.aspx">返回</a></p>
    </form>
</body>
</html>
