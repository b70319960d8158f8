<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_Authority" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>角色管理</title></head>
<body>
    <form id="form1" runat="server">
        <p><asp:TextBox ID="txtSearch" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
            <a href="AuthorityEdit.aspx">新增角色</a>
            <asp:Button ID="ImportBtn" runat="server" Text="角色批量维护" OnClick="ImportBtn_Click" /></p>
        <table border="1">
            <tr><th>角色</th><th>角色职责描述</th><th>操作</th></tr>
            <asp:Repeater ID="repStudenList" runat="server"><ItemTemplate>
            <tr class='<%# Eval("class") %>'><td><%# Eval("工作机构") %><%# Eval("职务") %></td><td><%# Eval("角色职责描述") %></td>
                <td><asp:Button ID="EditBtn" runat="server" Text="编辑角色" CommandName="juese" CommandArgument='<%# Eval("角色") %>' OnClick="EditBtn_Click" />
                    <asp:Button ID="EditUserBtn" runat="server" Text="编辑人员" CommandName="renyuan" CommandArgument='<%# Eval("角色") %>' OnClick="EditBtn_Click" />
                    <a href='AddUserRole.aspx?RoleID=<%# Eval("角色") %>'>按院系分配人员</a>
                    <asp:Button ID="DeleteBtn" runat="server" Text="删除" CommandArgument='<%# Eval("角色") %>' OnClick="DeleteBtn_Click" OnClientClick="return confirm('确定删除?');" /></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>共<asp:Literal ID="litAllCount" runat="server" />条, 每页<asp:Literal ID="litPageSize" runat="server" />条,
            第<asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Label ID="endPage" runat="server" />页
            <asp:LinkButton ID="btnFirstPage" runat="server" OnClick="btnFirstPage_Click">首页</asp:LinkButton>
            <asp:LinkButton ID="btnPerPage" runat="server" OnClick="btnPerPage_Click">上一页</asp:LinkButton>
            <asp:LinkButton ID="btnNextPage" runat="server" OnClick="btnNextPage_Click">下一页</asp:LinkButton>
            <asp:LinkButton ID="btnLastPage" runat="server" OnClick="btnLastPage_Click">末页</asp:LinkButton>
            <input id="txtCurrPage" runat="server" type="text" size="3" value="1" />
            <asp:LinkButton ID="btnGoPage" runat="server" OnClick="btnGoPage_Click">转到</asp:LinkButton></p>
    </form>
</body>
</html>
