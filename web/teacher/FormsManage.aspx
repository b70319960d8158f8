<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_FormsManage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>表单管理</title></head>
<body>
    <form id="form1" runat="server">
        <h3>表单管理</h3>
        <p>编号/名称: <asp:TextBox ID="txtFromName" runat="server" /> <asp:Button ID="seachBtn" runat="server" Text="查询" OnClick="seachBtn_Click" /></p>
        <table border="1">
            <tr><th>编号</th><th>表单名称</th><th>显示名称</th><th>操作</th></tr>
            <asp:Repeater ID="repForm" runat="server"><ItemTemplate>
            <tr class="<%# Eval("class") %>"><td><%# HttpUtility.HtmlEncode(Eval("编号")) %></td><td><%# HttpUtility.HtmlEncode(Eval("表单名称")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("软件显示表单名称")) %></td>
                <td><a href="Forms.aspx?ID=<%# Eval("ID") %>&amp;pageIndex=<%# HttpUtility.UrlEncode(litCurrPage.Text) %>">编辑</a></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>第 <asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Label ID="endPage" runat="server" Text="1" /> 页
           <asp:LinkButton ID="btnFirstPage" runat="server" OnClick="btnFirstPage_Click">首页</asp:LinkButton>
           <asp:LinkButton ID="btnPerPage" runat="server" OnClick="btnPerPage_Click">上一页</asp:LinkButton>
           <asp:LinkButton ID="btnNextPage" runat="server" OnClick="btnNextPage_Click">下一页</asp:LinkButton>
           <asp:LinkButton ID="btnLastPage" runat="server" OnClick="btnLastPage_Click">尾页</asp:LinkButton>
           <input type="text" id="txtCurrPage" runat="server" size="3" value="1" />
           <asp:LinkButton ID="btnGoPage" runat="server" OnClick="btnGoPage_Click">转到</asp:LinkButton></p>
    </form>
</body>
</html>
