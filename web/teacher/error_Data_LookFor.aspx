<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_error_Data_LookFor" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>错误数据查看</title>
<script type="text/javascript">
    function showOrder(col) {
        var paixu = document.getElementById('Hid_Paixu');
        paixu.value = document.getElementById('Hid_name').value == col && paixu.value == 'asc' ? 'desc' : 'asc';
        document.getElementById('Hid_name').value = col;
        __doPostBack('lbOrder', '');
    }
    // 错误信息列表中的行在 表名_Lin 中
    function isLin() { return '<%= infoType %>' == '0'; }
    function openForm(flag, id) {
        location.href = 'Data_Edit.aspx?year=<%= Server.UrlEncode(htmlyear) %>&table=<%= Server.UrlEncode(htmltable) %>&id=' + id + (isLin() ? '_Lin' : '')
            + '&url=Data_Edit.aspx&flag=' + flag;
    }
    function viewsource(id) { openForm('view', id); }
    function editsource(id) { openForm('update', id); }
    function deletesource(id) {
        if (confirm('确定删除该行?')) PageMethods.DelData(document.getElementById('txtTable').value + (isLin() ? '_Lin' : ''), id, function () { location.reload(); });
    }
    var hs = { htmlExpand: function (span, opts) { alert(opts.headingText + span.nextSibling.innerHTML); return false; } };
</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h3><%= biaomingcheng %> <span id="xianshiErrro" runat="server"></span></h3>
        <p><%= dangqiannianfen %></p>
        <p>
            <asp:Button ID="addBtn" runat="server" Text="添加" OnClick="addBtn_Click" />
            <input type="button" id="copyAddBtn" runat="server" value="复制添加" />
            <input type="button" id="EditBtn" runat="server" value="编辑" />
            <input type="button" id="DelBtn" runat="server" value="删除" />
            <asp:Button ID="delAllBtn" runat="server" Text="全部删除" OnClick="delAllBtn_Click" OnClientClick="return confirm('确定删除全部数据?');" />
            <asp:Button ID="btShenhe" runat="server" Text="审核" OnClick="btShenhe_Click" OnClientClick="return confirm('审核列表中的全部数据?');" />
            <asp:Button ID="goBackBtn" runat="server" Text="返回" OnClick="goBackBtn_Click" />
        </p>
        <p id="tableImport" runat="server"><asp:Button ID="btnAll0" runat="server" Text="导出Excel" OnClick="btnAll0_Click" />
            <asp:LinkButton ID="normal_info" runat="server" Text="正常信息" OnClick="normal_info_Click" />
            <asp:LinkButton ID="error_info" runat="server" Text="错误信息" OnClick="error_info_Click" /></p>
        <p><asp:Button ID="btnSeach" runat="server" Text="刷新" OnClick="btnSeach_Click" /></p>
        <div><%= divvalue %></div>
        <div id="btn" runat="server">
            共 <asp:Literal ID="litAllCount" runat="server" /> 条, 每页 <asp:TextBox ID="txtPageSize" runat="server" AutoPostBack="true" OnTextChanged="txtPageSize_TextChanged" Columns="3" /> 条
            <asp:LinkButton ID="btnFirstPage" runat="server" Text="首页" OnClick="btnFirstPage_Click" />
            <asp:LinkButton ID="btnPerPage" runat="server" Text="上一页" OnClick="btnPerPage_Click" />
            第 <asp:Label ID="litCurrPage" runat="server" Text="1" /> / <asp:Label ID="endPage" runat="server" /> 页
            <asp:LinkButton ID="btnNextPage" runat="server" Text="下一页" OnClick="btnNextPage_Click" />
            <asp:LinkButton ID="btnLastPage" runat="server" Text="末页" OnClick="btnLastPage_Click" />
            <input type="text" id="txtCurrPage" runat="server" size="3" /> <asp:LinkButton ID="btnGoPage" runat="server" Text="转到" OnClick="btnGoPage_Click" />
            <asp:LinkButton ID="btnlistAll" runat="server" Text="显示全部" OnClick="btnlistAll_Click" />
        </div>
        <asp:LinkButton ID="lbOrder" runat="server" OnClick="lbOrder_Click" />
        <input type="hidden" id="hidUserType" runat="server" />
        <input type="hidden" id="txtYear" runat="server" />
        <input type="hidden" id="txtEditAble" runat="server" />
        <input type="hidden" id="txtTable" runat="server" />
        <input type="hidden" id="txtID" runat="server" />
        <input type="hidden" id="hidColumu" runat="server" />
        <input type="hidden" id="Hid_name" runat="server" />
        <input type="hidden" id="Hid_Paixu" runat="server" />
        <asp:HiddenField ID="hidinfoType" runat="server" Value="0" />
    </form>
</body>
</html>
