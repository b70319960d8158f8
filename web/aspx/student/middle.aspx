<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_student_middle" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统公告</title></head>
<body>
    <form id="form1" runat="server">
        <h3>欢迎使用<asp:Literal ID="l_SystemTitle" runat="server" /></h3>
        <ul><asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
            <li><a href="/Content.aspx?ID=<%# Eval("ID") %>" target="_blank"><%# Eval("title") %></a> <%# Eval("AddDate", "{0:yyyy-MM-dd}") %></li>
        </ItemTemplate></asp:Repeater></ul>
        <div id="pager" runat="server">
            第<asp:Label ID="litCurrPage" runat="server" Text="1" />页/共<asp:Label ID="endPage" runat="server" />页
            <asp:LinkButton ID="btnFirstPage" runat="server" Text="首页" OnClick="btnFirstPage_Click" />
            <asp:LinkButton ID="btnPerPage" runat="server" Text="上一页" OnClick="btnPerPage_Click" />
            <asp:LinkButton ID="btnNextPage" runat="server" Text="下一页" OnClick="btnNextPage_Click" />
            <asp:LinkButton ID="btnLastPage" runat="server" Text="尾页" OnClick="btnLastPage_Click" />
            <input id="txtCurrPage" runat="server" type="text" size="3" value="1" />
            <asp:Button ID="btnGoPage" runat="server" Text="转到" OnClick="btnGoPage_Click" />
        </div>
    </form>
</body>
</html>
