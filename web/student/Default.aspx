<%@ Page Language="C#" AutoEventWireup="true" Inherits="student_Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据浏览</title>
<script type="text/javascript">
    var hs = { htmlExpand: function (span, opts) { alert(opts.headingText + span.nextSibling.innerHTML); return false; } };
</script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="tableNameLable" runat="server" /></h3>
        <p><asp:Button ID="addBtn" runat="server" Text="添加" />
            <input type="button" id="Button1" runat="server" value="复制添加" />
            <input type="button" id="EditBtn" runat="server" value="编辑" />
            <span id="sadmin_r" runat="server"><input type="button" id="DelBtn" runat="server" value="删除" />
            <asp:Button ID="DelAllBtn" runat="server" Text="全部删除" /></span>
            <asp:Button ID="BatchImportBtn" runat="server" Text="导入(覆盖)" />
            <asp:Button ID="btnAll" runat="server" Text="导入(追加)" /></p>
        <p><asp:DropDownList ID="selField" runat="server" /> <asp:TextBox ID="txtSeachData" runat="server" /></p>
        <div id="tableContainer" runat="server"></div>
        <input type="hidden" id="txtYear" runat="server" />
        <input type="hidden" id="txtEditAble" runat="server" />
        <input type="hidden" id="txtTable" runat="server" />
        <input type="hidden" id="hidColumu" runat="server" />
    </form>
</body>
</html>
