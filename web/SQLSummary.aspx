<%@ Page Language="C#" AutoEventWireup="true" Inherits="SQLSummary" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据汇总</title></head>
<body>
    <form id="form1" runat="server">
        <p>汇总到当前数据库：<asp:Literal ID="ltSQLTotal" runat="server" /></p>
        <p>从以下数据库导入各表单的数据：</p>
        <asp:Repeater ID="dataSqlDataBase" runat="server"><ItemTemplate>
            <label><input type="checkbox" name="db" value="<%# Eval("name") %>" /><%# Eval("name") %></label><br />
        </ItemTemplate></asp:Repeater>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p><asp:Button ID="btnSave" runat="server" Text="汇总" OnClick="btnSave_Click" OnClientClick="return fillDataBase();" /></p>
        <p><asp:Literal ID="lt_txt" runat="server" /></p>
    </form>
    <script type="text/javascript">
        // 所选数据库名以 ; 分隔写入 hidValue
        function fillDataBase() {
            var boxes = document.getElementsByName('db'), names = [];
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) names.push(boxes[i].value);
            if (names.length == 0) { alert('请选择数据库'); return false; }
            document.getElementById('hidValue').value = names.join(';');
            return true;
        }
    </script>
</body>
</html>
