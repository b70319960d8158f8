<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_Forms" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>表单</title></head>
<body>
    <form id="form1" runat="server">
        <h3>表单</h3>
        <asp:HiddenField ID="txtPageIndex" runat="server" />
        <asp:HiddenField ID="txtFormID" runat="server" />
        <p>显示名称: <asp:TextBox ID="txtFormName" runat="server" /></p>
        <p>表单说明: <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" />
           <asp:Button ID="Button1" runat="server" Text="添加字段" OnClick="Button1_Click" />
           <a href="FormsManage.aspx?pageIndex=<%= HttpUtility.UrlEncode(txtPageIndex.Value) %>">返回</a></p>
        <table border="1">
            <tr><th>字段名称</th><th>真实字段</th><th>数据类型</th><th>数据长度</th><th>显示</th><th>数据格式</th><th>备注</th></tr>
            <asp:Repeater ID="repForm" runat="server"><ItemTemplate>
            <tr><td><%# HttpUtility.HtmlEncode(Eval("字段名称")) %></td><td><%# HttpUtility.HtmlEncode(Eval("真实字段")) %></td>
                <td><%# HttpUtility.HtmlEncode(Eval("数据类型")) %></td><td><%# HttpUtility.HtmlEncode(Eval("数据长度")) %></td>
                <td><input type="checkbox" disabled="disabled"<%# Eval("display").ToString() == "true" ? " checked=\"checked\"" : "" %> /></td>
                <td><select id="sel<%# Eval("ID") %>" disabled="disabled"><option value="0">无</option><option value="1">最大长度</option><option value="2">数字</option><option value="3">必填</option></select></td>
                <td><%# HttpUtility.HtmlEncode(Eval("备注")) %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
    </form>
    <script type="text/javascript">
        // 页面在前面写出 initselect: 各字段 (id) 的数据格式 (value)
        if (typeof initselect != 'undefined')
            for (var i = 0; i < initselect.length; i++) {
                var s = document.getElementById('sel' + initselect[i].id);
                if (s) s.value = initselect[i].value;
            }
    </script>
</body>
</html>
