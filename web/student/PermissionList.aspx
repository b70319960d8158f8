<%@ Page Language="C#" AutoEventWireup="true" Inherits="student_PermissionList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的表单</title>
<script type="text/javascript">
    // 勾选的表单(ID)写入 txtCopyDataID, 以逗号分隔
    function chooseForm() {
        var ids = [];
        var boxes = document.getElementsByName('formbox');
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        document.getElementById('txtCopyDataID').value = ids.join(',');
    }
</script>
</head>
<body>
    <form id="form1" runat="server">
        <p>学年: <asp:DropDownList ID="txtYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="txtYear_SelectedIndexChanged" />
            <asp:Label ID="Miaoshu" runat="server" /></p>
        <table border="1">
            <tr><th>选择</th><th>编号</th><th>表单</th></tr>
            <asp:Repeater ID="pemissionListTable" runat="server"><ItemTemplate>
            <tr><td><input type="checkbox" name="formbox" value="<%# Eval("ID") %>" onclick="chooseForm()" /></td>
                <td><%# Eval("编号") %></td>
                <td><a href="PermissionListMX.aspx?year=<%# txtYear.SelectedValue %>&amp;table=<%# Server.UrlEncode(Eval("表单名称").ToString()) %>"><%# Eval("软件显示表单名称") %></a></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <input type="hidden" id="txtCopyDataID" runat="server" />
        <asp:Button ID="CopyDataBtn" runat="server" OnClick="CopyDataBtn_Click" OnClientClick="return confirm('确定复制所选表单的数据?');" />
    </form>
</body>
</html>
