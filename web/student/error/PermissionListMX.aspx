<%@ Page Language="C#" AutoEventWireup="true" Inherits="student_error_PermissionListMX" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>错误信息列表</title>
<script type="text/javascript">
    // 单击列标题: 按该列排序, 再次单击时反向
    function showOrder(col) {
        var paixu = document.getElementById('Hid_Paixu');
        paixu.value = document.getElementById('Hid_name').value == col && paixu.value == 'asc' ? 'desc' : 'asc';
        document.getElementById('Hid_name').value = col;
        __doPostBack('lbOrder', '');
    }
    // 删除一行(页面方法 DelData; id 形如 序号_Lin)
    function ondelete(id) {
        if (!confirm('确定删除?')) return;
        PageMethods.DelData(document.getElementById('txtTable').value, id, function () { location.reload(); });
    }
    var hs = { htmlExpand: function (span, opts) { alert(opts.headingText + span.nextSibling.innerHTML); return false; } };
</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h3><%= Server.HtmlEncode(biaomingcheng) %> (<%= Server.HtmlEncode(htmlyear) %>) 导入产生的错误信息列表</h3>
        <p><a href="../PermissionListMX.aspx?year=<%= Server.UrlEncode(htmlyear) %>&amp;table=<%= Server.UrlEncode(htmltable) %>">正常信息列表</a>
            <asp:Button ID="addBtn" runat="server" Text="添加" OnClick="addBtn_Click" />
            <asp:Button ID="DelAllBtn" runat="server" Text="全部删除" OnClick="DelAllBtn_Click" OnClientClick="return confirm('确定删除全部错误信息?');" />
            <asp:Button ID="btnAll0" runat="server" Text="导出Excel" OnClick="btnAll0_Click" />
            <asp:Button ID="Button2" runat="server" Text="下载模板" OnClick="Button2_Click" />
            <asp:Button ID="goBackBtn" runat="server" Text="返回" OnClick="goBackBtn_Click" />
            <asp:Button ID="btnSeach" runat="server" Text="刷新" OnClick="btnSeach_Click" /></p>
        <%= divvalue %>
        <p>共 <asp:Literal ID="litAllCount" runat="server" /> 条, 每页 <asp:TextBox ID="txtPageSize" runat="server" AutoPostBack="true" OnTextChanged="txtPageSize_TextChanged" Columns="3" /> 条
            <asp:LinkButton ID="btnFirstPage" runat="server" Text="首页" OnClick="btnFirstPage_Click" />
            <asp:LinkButton ID="btnPerPage" runat="server" Text="上一页" OnClick="btnPerPage_Click" />
            第 <asp:Label ID="litCurrPage" runat="server" Text="1" /> / <asp:Label ID="endPage" runat="server" /> 页
            <asp:LinkButton ID="btnNextPage" runat="server" Text="下一页" OnClick="btnNextPage_Click" />
            <asp:LinkButton ID="btnLastPage" runat="server" Text="末页" OnClick="btnLastPage_Click" />
            <input type="text" id="txtCurrPage" runat="server" size="3" /> <asp:LinkButton ID="btnGoPage" runat="server" Text="转到" OnClick="btnGoPage_Click" />
            <asp:LinkButton ID="LinkButton1" runat="server" Text="显示全部" OnClick="LinkButton1_Click" />
            <asp:LinkButton ID="lbOrder" runat="server" OnClick="lbOrder_Click" /></p>
        <input type="hidden" id="txtYear" runat="server" />
        <input type="hidden" id="txtEditAble" runat="server" />
        <input type="hidden" id="txtTable" runat="server" />
        <input type="hidden" id="hidColumu" runat="server" />
        <input type="hidden" id="Hid_name" runat="server" />
        <input type="hidden" id="Hid_Paixu" runat="server" />
        <asp:HiddenField ID="hidinfoType" runat="server" Value="0" />
        <asp:HiddenField ID="hidtable" runat="server" />
        <asp:HiddenField ID="hidyear" runat="server" />
    </form>
</body>
</html>
