<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DataLock" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>采集开关</title>
    <script type="text/javascript">function SaveCallBack() { window.location.href = window.location.href; }</script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>数据采集开关</h3>
        <p>学校代码：<asp:TextBox ID="txtID" runat="server" /> 采集年度：<asp:DropDownList ID="ddlYear" runat="server" /></p>
        <p>状态：<asp:Literal ID="ltrState" runat="server" /></p>
        <p>计划停止采集时间：<asp:TextBox ID="txtTime" runat="server" /> (如 2030-12-31 18:00:00, 可为空)
           <asp:Button ID="btnTime" runat="server" Text="保存停止时间" OnClick="btnTime_Click" /></p>
        <p><asp:Button ID="btnStart" runat="server" Text="开始采集" OnClick="btnSave_Click" />
           <asp:Button ID="btnStop" runat="server" Text="停止采集" OnClick="btnStop_Click" /></p>
    </form>
</body>
</html>
