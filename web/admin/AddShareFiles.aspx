<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_AddShareFiles" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>共享文件</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><th>标题</th><th>文件名</th><th>大小</th><th>上传日期</th><th>操作</th></tr>
            <asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
            <tr><td><%# Eval("Title") %></td><td><%# Eval("AttachName") %></td><td><%# Eval("FileSize") %></td><td><%# Eval("CreatedDate", "{0:yyyy-MM-dd}") %></td>
                <td><asp:LinkButton ID="LinkButton1" runat="server" Text="下载" CommandArgument='<%# Eval("ID") %>' OnClick="LinkButton1_Click" />
                    <asp:LinkButton ID="LinkButton2" runat="server" Text="删除" CommandArgument='<%# Eval("ID") %>' OnClick="LinkButton2_Click" /></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>共 <asp:Literal ID="litAllCount" runat="server" /> 条，每页 <asp:Literal ID="litPageSize" runat="server" /> 条，
           第 <asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Label ID="endPage" runat="server" /> 页
           <asp:LinkButton ID="btnFirstPage" runat="server" Text="首页" OnClick="btnFirstPage_Click" />
           <asp:LinkButton ID="btnPerPage" runat="server" Text="上一页" OnClick="btnPerPage_Click" />
           <asp:LinkButton ID="btnNextPage" runat="server" Text="下一页" OnClick="btnNextPage_Click" />
           <asp:LinkButton ID="btnLastPage" runat="server" Text="尾页" OnClick="btnLastPage_Click" />
           <input type="text" id="txtCurrPage" runat="server" value="1" size="3" />
           <asp:Button ID="btnGoPage" runat="server" Text="跳转" OnClick="btnGoPage_Click" /></p>
    </form>
</body>
</html>
