<%@ Page Language="C#" AutoEventWireup="true" Inherits="Content" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统公告</title></head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Literal ID="lt_title" runat="server" /></h2>
        <p><%= date %></p>
        <div><asp:Literal ID="lt_content" runat="server" /></div>
        <h3>所有公告</h3>
        <ul><asp:Repeater ID="rpNews" runat="server"><ItemTemplate>
            <li><a href="Content.aspx?ID=<%# Eval("ID") %>"><%# Eval("title") %></a> <%# Eval("AddDate", "{0:yyyy-MM-dd}") %></li>
        </ItemTemplate></asp:Repeater></ul>
        <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="10" OnPageChanged="AspNetPager1_PageChanged" />
    </form>
</body>
</html>
