<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DA_TwoDepartment" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>二级院系</title></head>
<body>
    <form id="form1" runat="server">
        <h3>二级院系</h3>
        <p><asp:TextBox ID="txtSearch" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
           <a href="DA_TwoDepartmentAdd.aspx?flag=add">添加</a> <a href="DA_TwoDepartment_Batch.aspx">批量导入</a></p>
        <table border="1">
            <tr><th>二级代码</th><th>二级院系</th><th>操作</th></tr>
            <asp:Repeater ID="repBaseCode" runat="server" OnItemDataBound="repBaseCode_ItemDataBound"><ItemTemplate>
            <tr class="<%# Eval("class") %>"><td><%# Eval("二级代码") %></td><td><%# Eval("二级院系") %></td>
                <td><asp:HiddenField ID="hFild" runat="server" Value='<%# Eval("ID") %>' /><a href="DA_TwoDepartmentAdd.aspx?flag=edit&amp;id=<%# Eval("ID") %>">编辑</a></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>共 <asp:Literal ID="litAllCount" runat="server" Text="0" /> 条, 每页 <asp:Literal ID="litPageSize" runat="server" /> 条,
           第 <asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Label ID="endPage" runat="server" Text="1" /> 页
           <asp:LinkButton ID="btnFirstPage" runat="server" OnClick="btnFirstPage_Click">首页</asp:LinkButton>
           <asp:LinkButton ID="btnPerPage" runat="server" OnClick="btnPerPage_Click">上一页</asp:LinkButton>
           <asp:LinkButton ID="btnNextPage" runat="server" OnClick="btnNextPage_Click">下一页</asp:LinkButton>
           <asp:LinkButton ID="btnLastPage" runat="server" OnClick="btnLastPage_Click">尾页</asp:LinkButton>
           <input type="text" id="txtCurrPage" runat="server" size="3" value="1" />
           <asp:LinkButton ID="btnGoPage" runat="server" OnClick="btnGoPage_Click">转到</asp:LinkButton></p>
    </form>
</body>
</html>
