<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_stulist" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学生列表</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <p>班级: <asp:Label ID="teamName" runat="server" />, 学生<asp:Label ID="teamCont" runat="server" />人
            <a href="ManageForTeam.aspx">返回班级管理</a></p>
        <table border="1">
            <tr><th></th><th>登录名</th><th>姓名</th><th>学号</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="repStudenList" runat="server" OnItemCommand="repStudenList_ItemCommand" OnItemDataBound="repStudenList_ItemDataBound"><ItemTemplate>
            <tr><td><input type="checkbox" name="stuId" value='<%# Eval("UserID") %>' /></td>
                <td><a href='StudentInfo.aspx?login=<%# Server.UrlEncode(Eval("LoginName").ToString()) %>'><%# Eval("LoginName") %></a></td>
                <td><%# Eval("UserName") %></td><td><%# Eval("UserNo") %></td><td><%# GetUserStata(Eval("UserSate").ToString()) %></td>
                <td><asp:LinkButton ID="lblEditStata" runat="server" CommandName="ChanageStata" CommandArgument='<%# Eval("UserID") %>' Text='<%# Eval("UserSate") %>' />
                    <asp:LinkButton ID="btnDel" runat="server" CommandName="del" CommandArgument='<%# Eval("UserID") %>' OnClientClick="return confirm('确定删除?');">删除</asp:LinkButton></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <input type="hidden" id="txtDel" runat="server" />
        <asp:Button ID="btnDels" runat="server" Text="删除所选" OnClientClick="return pickDels();" OnClick="btnDels_Click" />
        <asp:Button ID="Button1" runat="server" Text="批量生成学生" OnClick="Button1_Click" />
        <p>第<asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Label ID="endPage" runat="server" />页
            <asp:LinkButton ID="btnFirstPage" runat="server" OnClick="btnFirstPage_Click">首页</asp:LinkButton>
            <asp:LinkButton ID="btnPerPage" runat="server" OnClick="btnPerPage_Click">上一页</asp:LinkButton>
            <asp:LinkButton ID="btnNextPage" runat="server" OnClick="btnNextPage_Click">下一页</asp:LinkButton>
            <asp:LinkButton ID="btnLastPage" runat="server" OnClick="btnLastPage_Click">末页</asp:LinkButton>
            <input id="txtCurrPage" runat="server" type="text" size="3" value="1" />
            <asp:LinkButton ID="btnGoPage" runat="server" OnClick="btnGoPage_Click">转到</asp:LinkButton></p>
    </form>
    <script type="text/javascript">
        // 所选学生的 UserID 以逗号分隔存入 txtDel
        function pickDels() {
            var boxes = document.getElementsByName('stuId'), ids = [];
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            if (ids.length == 0) { alert('请选择学生'); return false; }
            document.getElementById('txtDel').value = ids.join(',');
            return confirm('确定删除所选学生?');
        }
    </script>
</body>
</html>
