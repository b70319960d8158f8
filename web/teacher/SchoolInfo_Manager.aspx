<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_SchoolInfo_Manager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学校信息</title>
    <script type="text/javascript">function SaveCallBack() { window.location.href = window.location.href; }</script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>学校代码及采集年度</h3>
        <p>学校代码：<asp:TextBox ID="txtID" runat="server" /> <asp:Label ID="LabelID" runat="server" /></p>
        <p>采集年度：<asp:DropDownList ID="ddlYear" runat="server" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></p>
    </form>
</body>
</html>
