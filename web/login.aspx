<%@ Page Language="C#" AutoEventWireup="true" Inherits="login" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= PageTitle %></title></head>
<body>
    <form id="form1" runat="server">
        <h1><%= PageTitle %></h1>
        <p>用户名：<asp:TextBox ID="txtUsername" runat="server" /></p>
        <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <asp:HiddenField ID="txtResolution" runat="server" />
        <p><asp:ImageButton ID="imgbtnLogin" runat="server" AlternateText="登录" OnClick="imgbtnLogin_Click" />
           <a href="/GetPassWord.aspx">忘记密码</a></p>
        <h3>系统公告</h3>
        <ul><asp:Repeater ID="rpNews" runat="server"><ItemTemplate>
            <li><a href="/Content.aspx?ID=<%# Eval("ID") %>" target="_blank"><%# Eval("title") %></a> <%# Eval("AddDate", "{0:yyyy-MM-dd}") %></li>
        </ItemTemplate></asp:Repeater></ul>
        <h3>共享文件</h3>
        <ul><asp:Repeater ID="rpWenjian" runat="server"><ItemTemplate>
            <li><a href="<%# Eval("AttachPath") %>"><%# Eval("Title") %></a></li>
        </ItemTemplate></asp:Repeater></ul>
        <p>数据库版本：<%= sjkbbh %>　网站版本：<%= webversion %>　<a href="/banben.aspx" target="_blank">版本记录</a></p>
    </form>
    <script type="text/javascript">document.getElementById('txtResolution').value = screen.width;</script>
</body>
</html>
