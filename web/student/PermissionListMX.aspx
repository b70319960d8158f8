<%@ Page Language="C#" AutoEventWireup="true" Inherits="student_PermissionListMX" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据填报</title>
<script type="text/javascript">
    // 单击列标题: 按该列排序, 再次单击时反向
    function showOrder(col) {
        var paixu = document.getElementById('Hid_Paixu');
        paixu.value = document.getElementById('Hid_name').value == col && paixu.value == 'asc' ? 'desc' : 'asc';
        document.getElementById('Hid_name').value = col;
        __doPostBack('lbOrder', '');
    }
    function selectAll(box) {
        var boxes = document.getElementsByName('selectbox');
        for (var i = 0; i < boxes.length; i++) boxes[i].checked = box.checked;
    }
    // 单击一行选中它: 有数字列的表单各行没有复选框, 行的 id 为其序号 (name 为录入人, SHLX 为审核类型)
    var pickedRow = null;
    document.onclick = function (e) {
        var tr = (e || window.event).target || (e || window.event).srcElement;
        while (tr && tr.tagName != 'TR') tr = tr.parentNode;
        if (!tr || !tr.id || tr.id.charAt(0) == '_') return;
        if (pickedRow) pickedRow.style.background = '';
        pickedRow = tr;
        tr.style.background = '#ffe08a';
    };
    // 所选的行: 勾选的复选框, 没有时为单击选中的行
    function pickedIds() {
        var ids = [];
        var boxes = document.getElementsByName('selectbox');
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        if (ids.length == 0 && pickedRow) ids.push(pickedRow.id);
        return ids;
    }
    // 复制添加所选的一行
    function copyChecked() {
        var ids = pickedIds();
        if (ids.length != 1) { alert('请选择一行'); return; }
        location.href = 'DA_InfoCollect.aspx?year=' + document.getElementById('txtYear').value + '&table=' + encodeURIComponent(document.getElementById('txtTable').value)
            + '&id=' + ids[0] + '&url=PermissionListMX.aspx&flag=add&copy=1';
    }
    // 删除所选的行(页面方法 DelData)
    function deleteChecked() {
        var ids = pickedIds();
        if (ids.length == 0 || !confirm('确定删除所选的行?')) return;
        var left = ids.length;
        for (var i = 0; i < ids.length; i++)
            PageMethods.DelData(document.getElementById('txtTable').value, ids[i], function () { if (--left == 0) location.reload(); });
    }
    // 导入等操作的提示关闭后重新显示列表
    function SaveCallBack() { location.href = location.href; }
    var hs = { htmlExpand: function (span, opts) { alert(opts.headingText + span.nextSibling.innerHTML); return false; } };
</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h3><%= Server.HtmlEncode(biaomingcheng) %> (<%= Server.HtmlEncode(htmlyear) %>)</h3>
        <p><a href="error/PermissionListMX.aspx?year=<%= Server.UrlEncode(htmlyear) %>&amp;table=<%= Server.UrlEncode(htmltable) %>">错误信息列表</a></p>
        <p><asp:Button ID="addBtn" runat="server" Text="添加" OnClick="addBtn_Click" />
            <input type="button" id="Button1" runat="server" value="复制添加" onclick="copyChecked()" />
            <input type="button" value="删除" onclick="deleteChecked()" />
            <asp:Button ID="DelAllBtn" runat="server" Text="全部删除" OnClick="DelAllBtn_Click" OnClientClick="return confirm('确定删除全部数据?');" />
            <asp:Button ID="goBackBtn" runat="server" Text="返回" OnClick="goBackBtn_Click" /></p>
        <p><asp:FileUpload ID="FileImport" runat="server" />
            <asp:Button ID="BatchImportBtn" runat="server" Text="导入(覆盖)" OnClick="BatchImportBtn_Click" />
            <asp:Button ID="btnAll" runat="server" Text="导入(追加)" OnClick="btnAll_Click" />
            <asp:Button ID="btnAll0" runat="server" Text="导出Excel" OnClick="btnAll0_Click" />
            <asp:Button ID="Button2" runat="server" Text="下载模板" OnClick="Button2_Click" />
            <asp:LinkButton ID="normal_info" runat="server" Text="正常信息" OnClick="normal_info_Click" />
            <asp:LinkButton ID="error_info" runat="server" Text="错误信息" OnClick="error_info_Click" /></p>
        <p><asp:DropDownList ID="selField" runat="server" /> <asp:TextBox ID="txtSeachData" runat="server" />
            <asp:Button ID="btnSeach" runat="server" Text="查询" OnClick="btnSeach_Click" /></p>
        <%= divvalue %>
        <p>共 <asp:Literal ID="litAllCount" runat="server" /> 条 (<asp:Label ID="countLabelRecord" runat="server" />), 每页 <asp:TextBox ID="txtPageSize" runat="server" AutoPostBack="true" OnTextChanged="txtPageSize_TextChanged" Columns="3" /> 条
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
        <asp:HiddenField ID="hidinfoType" runat="server" />
        <asp:HiddenField ID="hidtable" runat="server" />
        <asp:HiddenField ID="hidyear" runat="server" />
    </form>
</body>
</html>
