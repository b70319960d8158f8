<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_zhuanyeku_list" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>专业库</title></head>
<body>
    <form id="form1" runat="server">
        <h3>专业库</h3>
        <p><asp:Button ID="btnUpload" runat="server" Text="导出Excel" OnClick="btnUpload_Click" /></p>
        <table border="1" id="list">
            <asp:Repeater ID="rplist" runat="server"><ItemTemplate>
            <%# Container.ItemIndex == 0 ? "<tr><th>" + string.Join("</th><th>", ((DataRowView)Container.DataItem).Row.Table.Columns.Cast<DataColumn>().Select(c => HttpUtility.HtmlEncode(c.ColumnName))) + "</th></tr>" : "" %>
            <tr><td><%# string.Join("</td><td>", ((DataRowView)Container.DataItem).Row.ItemArray.Select(o => HttpUtility.HtmlEncode(o.ToString()))) %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <p>第 <span id="pageindex">1</span> 页 <a href="javascript:go(-1)">上一页</a> <a href="javascript:go(1)">下一页</a></p>
    </form>
    <script type="text/javascript">
        // 翻页: 以 AJAX 取第 N 页 (flag=getlist), 按返回的 JSON 重画表格
        var pageIndex = 1, table = '<%= HttpUtility.JavaScriptStringEncode(Request.QueryString["type"] ?? "") %>';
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
                var h = '<tr>';
                for (var k in rows[0]) h += '<th>' + esc(k) + '</th>';
                h += '</tr>';
                for (var i = 0; i < rows.length; i++) {
                    h += '<tr>';
                    for (var c in rows[i]) h += '<td>' + esc(rows[i][c]) + '</td>';
                    h += '</tr>';
                }
                document.getElementById('list').innerHTML = h;
                document.getElementById('pageindex').innerHTML = pageIndex;
            };
            x.send('flag=getlist&pageindex=' + (pageIndex + step) + '&tablename=' + encodeURIComponent(table));
        }
    </script>
</body>
</html>
