<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_Data_LookFor" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据查看</title>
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
    function checkedIds() {
        var ids = [];
        var boxes = document.getElementsByName('selectbox');
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        document.getElementById('txtID').value = ids.join(',');
        return ids;
    }
    // 查看、编辑、复制添加所选的一行
    function openForm(flag, copy) {
        var ids = checkedIds();
        if (ids.length != 1) { alert('请选择一行'); return; }
        location.href = 'Data_Edit.aspx?year=' + document.getElementById('txtYear').value + '&table=' + encodeURIComponent(document.getElementById('txtTable').value)
            + '&id=' + ids[0] + '&url=Data_Edit.aspx&flag=' + flag + (copy ? '&copy=1' : '');
    }
    // 删除所选的一行(页面方法 DelData)
    function deleteOne() {
        var ids = checkedIds();
        if (ids.length != 1) { alert('请选择一行'); return; }
        if (confirm('确定删除所选的行?')) PageMethods.DelData(document.getElementById('txtTable').value, ids[0], function () { location.reload(); });
    }
    // 批量删除、批量审核所选的行
    function ajax(data, done) {
        var xhr = new XMLHttpRequest();
        xhr.open('POST', location.href, true);
        xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        xhr.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
        xhr.onreadystatechange = function () { if (xhr.readyState == 4) done(xhr.responseText); };
        var body = [];
        for (var k in data) body.push(k + '=' + encodeURIComponent(data[k]));
        xhr.send(body.join('&'));
    }
    function batch(flag) {
        var ids = checkedIds();
        if (ids.length == 0 || !confirm('确定处理所选的行?')) return;
        ajax({ flag: flag, deuserid: '<%= deuserid %>', TableName: document.getElementById('txtTable').value, logArr: ids.join(',') + ',' }, function () { location.reload(); });
    }
    // 修改排序(表单设置了 排序 时)
    function changeOrder(input) {
        ajax({ flag: 'updatetablepaixu', TableName: document.getElementById('txtTable').value, id: input.id.substring(2), value: input.value },
            function (rows) { document.getElementById('datalist').tBodies[0].innerHTML = rows; });
    }
    window.onload = function () {
        var inputs = document.getElementsByName('ordernum');
        for (var i = 0; i < inputs.length; i++) inputs[i].onchange = function () { changeOrder(this); };
    };
    // 单元格的完整内容
    var hs = { htmlExpand: function (span, opts) { alert(opts.headingText + span.nextSibling.innerHTML); return false; } };
</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h3><asp:Label ID="lblTable" runat="server" /> <span id="xianshiErrro" runat="server"></span></h3>
        <p><asp:Label ID="Label1" runat="server" /></p>
        <p>
            <asp:Button ID="addBtn" runat="server" Text="添加" OnClick="addBtn_Click" />
            <input type="button" id="copyAddBtn" runat="server" value="复制添加" onclick="openForm('add', true)" />
            <input type="button" id="ViewBtn" runat="server" value="查看" onclick="openForm('view')" />
            <input type="button" id="EditBtn" runat="server" value="编辑" onclick="openForm('update')" />
            <span id="sadmin_r" runat="server">
                <input type="button" id="DelBtn" runat="server" value="删除" onclick="deleteOne()" />
                <input type="button" id="piliangdelete" runat="server" value="批量删除" onclick="batch('batchdelete')" />
                <asp:Button ID="delAllBtn" runat="server" Text="全部删除" OnClick="delAllBtn_Click" OnClientClick="return confirm('确定删除全部数据?');" />
            </span>
            <asp:Button ID="btShenhe" runat="server" Text="审核" OnClick="btShenhe_Click" OnClientClick="checkedIds(); return confirm('审核列表中的全部数据?');" />
            <input type="button" value="审核所选" onclick="batch('batchsh')" />
            <asp:Button ID="goBackBtn" runat="server" Text="返回" OnClick="goBackBtn_Click" />
        </p>
        <div id="tableImport" runat="server" style="display:none">
            <div id="div_top" runat="server">
                <asp:FileUpload ID="FileImport" runat="server" />
                <asp:Button ID="BatchImportBtn" runat="server" Text="导入(覆盖)" OnClick="BatchImportBtn_Click" />
                <asp:Button ID="btnAll" runat="server" Text="导入(追加)" OnClick="btnAll_Click" />
            </div>
            <asp:Button ID="btnAll0" runat="server" Text="导出Excel" OnClick="btnAll0_Click" />
        </div>
        <p><asp:LinkButton ID="normal_info" runat="server" Text="正常信息" OnClick="normal_info_Click" />
            <asp:LinkButton ID="error_info" runat="server" Text="错误信息" OnClick="error_info_Click" /></p>
        <p id="find_span" runat="server"><asp:DropDownList ID="selField" runat="server" /> <asp:TextBox ID="txtSeachData" runat="server" />
            <asp:Button ID="btnSeach" runat="server" Text="查询" OnClick="btnSeach_Click" /></p>
        <div id="tableContainer" runat="server"></div>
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
        <asp:HiddenField ID="hidinfoType" runat="server" />
        <asp:HiddenField ID="hiddisplaycolum" runat="server" />
    </form>
</body>
</html>
