<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_ManageForTeam" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>班级管理</title></head>
<body>
    <form id="form1" runat="server">
        <p><asp:LinkButton ID="link" runat="server" OnClick="link_Click">添加班级</asp:LinkButton></p>
        <table border="1">
            <tr><th>编号</th><th>班级名称</th><th>操作</th></tr>
            <asp:Repeater ID="repTeam" runat="server" OnItemCommand="repTeam_ItemCommand"><ItemTemplate>
            <tr><td><asp:Literal ID="litTeamID" runat="server" Text='<%# Eval("TeamID") %>' /></td>
                <td><input id="txtTeamName" runat="server" type="text" value='<%# Eval("TeamName") %>' /></td>
                <td><asp:LinkButton ID="btnEdit" runat="server" CommandName="edit">修改</asp:LinkButton>
                    <a href='stulist.aspx?teamId=<%# Eval("TeamID") %>'>学生</a></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>第<asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Label ID="endPage" runat="server" />页
            <asp:LinkButton ID="btnFirstPage" runat="server" OnClick="btnFirstPage_Click">首页</asp:LinkButton>
            <asp:LinkButton ID="btnPerPage" runat="server" OnClick="btnPerPage_Click">上一页</asp:LinkButton>
            <asp:LinkButton ID="btnNextPage" runat="server" OnClick="btnNextPage_Click">下一页</asp:LinkButton>
            <asp:LinkButton ID="btnLastPage" runat="server" OnClick="btnLastPage_Click">末页</asp:LinkButton>
            <input id="txtCurrPage" runat="server" type="text" size="3" value="1" />
            <asp:LinkButton ID="btnGoPage" runat="server" OnClick="btnGoPage_Click">转到</asp:LinkButton></p>
    </form>
</body>
</html>
