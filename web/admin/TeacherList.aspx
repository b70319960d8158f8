<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_TeacherList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= titlehtml %></title></head>
<body>
    <form id="form1" runat="server">
        <h3><%= titlehtml %></h3>
        <p><asp:TextBox ID="txtSearchWord" runat="server" /> <asp:Button ID="SearchBtn" runat="server" Text="搜索" OnClick="SearchBtn_Click" />
            <asp:Button ID="Button6" runat="server" Text="按上报单位" OnClick="Button6_Click" />
            <asp:Button ID="Button7" runat="server" Text="按所在院系" OnClick="Button7_Click" />
            <asp:Button ID="Button1" runat="server" Text="添加采集人员" OnClientClick="location.href='AddTeacher.aspx'; return false;" />
            <asp:Button ID="Button5" runat="server" Text="添加审核人员" OnClientClick="location.href='AddAuditUser.aspx'; return false;" />
            <asp:Button ID="ImportBtn" runat="server" Text="批量导入" OnClick="ImportBtn_Click" /></p>
        <table border="1">
            <tr><th>登录名</th><th>姓名</th><th>类型</th><th>工作机构</th><th>二级部门院系</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="repStudenList" runat="server" OnItemCommand="repStudenList_ItemCommand" OnItemDataBound="repStudenList_ItemDataBound"><ItemTemplate>
            <tr class='<%# Eval("class") %>' style='<%# Eval("display").ToString() == "1" ? "display:none" : "" %>'>
                <td><a href='TeacherInfo.aspx?login=<%# Server.UrlEncode(Eval("LoginName").ToString()) %>&amp;status=<%# hidStatus.Value %>'><%# Eval("LoginName") %></a></td>
                <td><%# Eval("UserName") %></td><td><%# Eval("UserLeixing") %></td><td><%# Eval("DepName") %></td><td><%# Eval("ErJiYuanxi") %></td><td><%# Eval("UserSateName") %></td>
                <td><asp:LinkButton ID="btnState" runat="server" CommandName="state" CommandArgument='<%# Eval("LoginName") %>'><asp:Label ID="oprate" runat="server" Text='<%# Eval("UserSateName") %>' /></asp:LinkButton>
                    <asp:LinkButton ID="btnDel" runat="server" CommandName="del" CommandArgument='<%# Eval("LoginName") %>' OnClientClick="return confirm('确定删除?');">删除</asp:LinkButton></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>共<asp:Literal ID="litAllCount" runat="server" />条, 每页<asp:Literal ID="litPageSize" runat="server" />条,
            第<asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Literal ID="endPage" runat="server" />页
            <asp:LinkButton ID="btnFirstPage" runat="server" OnClick="btnFirstPage_Click">首页</asp:LinkButton>
            <asp:LinkButton ID="btnPerPage" runat="server" OnClick="btnPerPage_Click">上一页</asp:LinkButton>
            <asp:LinkButton ID="btnNextPage" runat="server" OnClick="btnNextPage_Click">下一页</asp:LinkButton>
            <asp:LinkButton ID="btnLastPage" runat="server" OnClick="btnLastPage_Click">末页</asp:LinkButton>
            <input id="txtCurrPage" runat="server" type="text" size="3" value="1" />
            <asp:LinkButton ID="btnGoPage" runat="server" OnClick="btnGoPage_Click">转到</asp:LinkButton></p>
        <asp:HiddenField ID="hidStatus" runat="server" />
    </form>
</body>
</html>
