<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_Data_Search" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据填报情况</title>
<script type="text/javascript">
    // 母表单行: 显示或隐藏其子表单的行
    function trShow(sign) {
        var rows = document.getElementsByTagName('tr');
        for (var i = 0; i < rows.length; i++) {
            var s = rows[i].getAttribute('data-sign');
            if (s && s.indexOf(sign + '-') == 0) rows[i].style.display = rows[i].style.display == 'none' ? '' : 'none';
        }
    }
    // 用户名单: 显示或隐藏链接后的名单
    var hs = { htmlExpand: function (a, opts) { var c = a.nextSibling; while (c && c.nodeType != 1) c = c.nextSibling; if (c) c.style.display = c.style.display == 'none' ? '' : 'none'; return false; } };
    // 管理员设置表单的 新建/查看/更新/导入/删除
    function toexamine(box) {
        var xhr = new XMLHttpRequest();
        xhr.open('POST', 'Data_Search.aspx', true);
        xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        xhr.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
        xhr.send('cmd=' + box.getAttribute('code') + '&toexamine=' + box.getAttribute('toexamine') + '&value=' + box.value + '&ID=' + box.getAttribute('codeid'));
        box.setAttribute('code', box.checked ? 'add' : 'update');
    }
    window.onload = function () {
        var boxes = document.getElementsByName('checkbox');
        for (var i = 0; i < boxes.length; i++) boxes[i].onclick = function () { toexamine(this); };
    };
</script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hid" runat="server" />
        <p>年度 <asp:DropDownList ID="txtYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="txtYear_SelectedIndexChanged" />
            <asp:TextBox ID="txtFromName" runat="server" Text="表单编号/名称" />
            <asp:Button ID="seachBtn" runat="server" Text="查询" OnClick="seachBtn_Click" /></p>
        <table border="1">
            <tr><th>编号</th><th>表单名称</th><th>记录数</th><th>应填</th><th>已填</th><th>未填</th><th>是否完成</th><th></th><th>审核</th></tr>
            <asp:Repeater ID="repForm" runat="server" OnItemDataBound="repForm_ItemDataBound">
                <ItemTemplate>
                    <tr class="<%# Eval("class") %>" data-sign="<%# Eval("Sign") %>">
                        <td><span onclick="<%# Eval("click") %>"><%# Eval("divtxt") %></span></td>
                        <td><%# Eval("class").ToString() == "title" ? Eval("表单名称").ToString()
                            : "<a href=\"transfer.aspx?year=" + txtYear.SelectedValue + "&amp;table=" + Server.UrlEncode(Eval("表单名称").ToString()) + "&amp;pageIndex=" + litCurrPage.Text + "\">" + Eval("表单名称") + "</a>" %></td>
                        <td><asp:HyperLink ID="LabelRecord" runat="server" /></td>
                        <td><asp:HyperLink ID="Label4" runat="server" /><div id="Label4Content" runat="server" style="display:none"></div>
                            <asp:LinkButton ID="LinkButton4" runat="server" OnClick="LinkButton_Click" style="display:none" /></td>
                        <td><asp:HyperLink ID="Label5" runat="server" /><div id="Label5Content" runat="server" style="display:none"></div>
                            <asp:LinkButton ID="LinkButton5" runat="server" OnClick="LinkButton_Click" style="display:none" /></td>
                        <td><asp:HyperLink ID="Label6" runat="server" /><div id="Label6Content" runat="server" style="display:none"></div>
                            <asp:LinkButton ID="LinkButton6" runat="server" OnClick="LinkButton_Click" style="display:none" /></td>
                        <td><asp:Label ID="lbYesOrNo" runat="server" /></td>
                        <td><asp:Label ID="Label2" runat="server" /></td>
                        <td><asp:LinkButton ID="lbShenhe" runat="server" OnClick="lbShenhe_Click" CommandName='<%# Eval("表单名称") %>' />
                            <asp:Literal ID="lttext" runat="server" /></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p><asp:LinkButton ID="btnFirstPage" runat="server" Text="首页" OnClick="btnFirstPage_Click" />
            <asp:LinkButton ID="btnPerPage" runat="server" Text="上一页" OnClick="btnPerPage_Click" />
            第 <asp:Literal ID="litCurrPage" runat="server" Text="1" /> / <asp:Label ID="endPage" runat="server" /> 页
            <asp:LinkButton ID="btnNextPage" runat="server" Text="下一页" OnClick="btnNextPage_Click" />
            <asp:LinkButton ID="btnLastPage" runat="server" Text="末页" OnClick="btnLastPage_Click" />
            <input type="text" id="txtCurrPage" runat="server" size="3" /> <asp:LinkButton ID="btnGoPage" runat="server" Text="转到" OnClick="btnGoPage_Click" /></p>
    </form>
</body>
</html>
