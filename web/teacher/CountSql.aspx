<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_CountSql" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>统计SQL</title></head>
<body>
    <form id="form1" runat="server">
        <h3>统计SQL</h3>
        <table border="1">
            <tr><th>表编号</th><th>统计sql</th><th>操作</th></tr>
            <asp:Repeater ID="repForm" runat="server"><ItemTemplate>
            <tr><td><%# HttpUtility.HtmlEncode(Eval("表编号")) %></td>
                <td><textarea id="sql<%# Container.ItemIndex %>" rows="4" cols="80"><%# HttpUtility.HtmlEncode(Eval("统计sql")) %></textarea></td>
                <td><input type="button" value="保存" onclick="save('<%# HttpUtility.JavaScriptStringEncode(Eval("表编号").ToString()) %>', <%# Container.ItemIndex %>)" /></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
    </form>
    <script type="text/javascript">
        // 保存一个表的统计sql: mod=sql, id 为表编号 (其中的 . 写作 _), val 为语句; 页面答 true 或错误信息
        function save(no, i) {
            var x = new XMLHttpRequest();
            x.open('POST', window.location.pathname, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4 || x.status != 200) return;
                alert(x.responseText == 'true' ? '保存成功' : x.responseText);
            };
            x.send('mod=sql&id=' + encodeURIComponent(no.replace(/\./g, '_')) + '&val=' + encodeURIComponent(document.getElementById('sql' + i).value));
        }
    </script>
</body>
</html>
