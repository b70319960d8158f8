<%@ Page Language="C#" AutoEventWireup="true" Inherits="jiance1" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>教工号与基础数据不相符</title></head>
<body>
    <form id="form1" runat="server">
        <h3>教工号与基础数据不相符</h3>
        <p><asp:Button ID="btnUpload" runat="server" Text="导出Excel" OnClick="btnUpload_Click" /></p>
        <table border="1" id="list">
            <tr><th>表名</th><th>序号</th><th>教工号</th><th>姓名</th></tr>
            <asp:Repeater ID="rplist" runat="server"><ItemTemplate>
            <tr><td><%# Eval("表名") %></td><td><%# Eval("序号") %></td><td><%# Eval("教工号") %></td><td><%# Eval("姓名") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>第 <span id="pageindex">1</span> 页 <a href="javascript:go(-1)">上一页</a> <a href="javascript:go(1)">下一页</a></p>
    </form>
    <script type="text/javascript">
        // 翻页: 以 AJAX 取第 N 页 (flag=getlist), 按返回的 JSON 重画表格
        var pageIndex = 1;
        function esc(s) { return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;'); }
        function go(step) {
            if (pageIndex + step < 1) return;
            var x = new XMLHttpRequest();
            x.open('POST', window.location.href, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
            x.onreadystatechange = function () {
                if (x.readyState != 4 || x.status != 200) return;
                var rows = JSON.parse(x.responseText);
                if (rows.length == 0) return;
                pageIndex += step;
                var h = '<tr><th>表名</th><th>序号</th><th>教工号</th><th>姓名</th></tr>';
                for (var i = 0; i < rows.length; i++)
                    h += '<tr><td>' + esc(rows[i]['表名']) + '</td><td>' + esc(rows[i]['序号']) + '</td><td>' + esc(rows[i]['教工号']) + '</td><td>' + esc(rows[i]['姓名']) + '</td></tr>';
                document.getElementById('list').innerHTML = h;
                document.getElementById('pageindex').innerHTML = pageIndex;
            };
            x.send('flag=getlist&pageindex=' + (pageIndex + step));
        }
    </script>
</body>
</html>
