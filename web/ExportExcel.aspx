<%@ Page Language="C#" AutoEventWireup="true" Inherits="ExportExcel" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导出Excel</title></head>
<body>
    <form id="form1" runat="server">
        <div id="divWFlo" runat="server">
            <p><asp:Button ID="Button1" runat="server" Text="导出状态数据(.xlsm)" OnClick="Button1_Click" />
                <asp:LinkButton ID="blUrl" runat="server" OnClick="blUrl_Click">下载状态数据</asp:LinkButton></p>
            <p><asp:Button ID="Button2" runat="server" Text="导出2019导出版(.xlsx)" OnClick="Button2_Click" />
                <asp:LinkButton ID="linkQL" runat="server" OnClick="linkQL_Click">下载2019导出版</asp:LinkButton></p>
            <p><asp:Button ID="btnExcel" runat="server" Text="导出网络版填报包(.zip)" OnClick="btnExcel_Click" />
                <asp:LinkButton ID="linkExcel" runat="server" OnClick="linkExcel_Click">下载填报包</asp:LinkButton></p>
        </div>
        <div id="divFlo" runat="server">
            <p><asp:Button ID="btnBak" runat="server" Text="备份数据库" OnClick="btnBak_Click" />
                <asp:LinkButton ID="lbBak" runat="server" Visible="false" OnClick="lbBak_Click">下载备份</asp:LinkButton></p>
        </div>
        <p><span id="jindu"></span> <asp:Button ID="btnDelete" runat="server" Text="取消导出" OnClick="btnDelete_Click" /></p>
        <asp:HiddenField ID="hidTime" runat="server" />
    </form>
    <script type="text/javascript">
        // 导出进行中时 hidTime 为导出人的 ID (状态数据、2019导出版) 或 excel (填报包): 轮询进度, 处理完后重新载入页面
        var time = document.getElementById('hidTime').value;
        if (time != '') {
            var timer = setInterval(function () {
                var x = new XMLHttpRequest();
                x.open('GET', 'ExportExcel.aspx?time=' + encodeURIComponent(time) + '&r=' + new Date().getTime(), true);
                x.onload = function () {
                    var d = JSON.parse(x.responseText)[0];
                    document.getElementById('jindu').innerHTML = d.jindu;
                    if (d.NotTalbe == '0') { clearInterval(timer); location.href = 'ExportExcel.aspx'; }
                };
                x.send();
            }, 3000);
        }
    </script>
</body>
</html>
