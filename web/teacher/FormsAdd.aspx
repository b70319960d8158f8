<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_FormsAdd" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加字段</title></head>
<body>
    <form id="form1" runat="server">
        <h3>添加字段</h3>
        <p>字段名称: <asp:TextBox ID="txtField" runat="server" /></p>
        <p>真实字段: <asp:TextBox ID="txtTrueField" runat="server" /></p>
        <p>数据类型: <asp:DropDownList ID="txtDateType" runat="server">
            <asp:ListItem Value="nvarchar">文本</asp:ListItem>
            <asp:ListItem Value="int">整数</asp:ListItem>
            <asp:ListItem Value="decimal">小数</asp:ListItem>
            <asp:ListItem Value="datetime">日期</asp:ListItem>
        </asp:DropDownList></p>
        <p>数据长度: <asp:TextBox ID="txtDataLength" runat="server" /></p>
        <p>数据格式: <asp:TextBox ID="txtDataFormat" runat="server" /></p>
        <p>显示: <asp:CheckBox ID="txtIsShow" runat="server" Checked="true" /></p>
        <p>排序: <asp:TextBox ID="txtSN" runat="server" /></p>
        <p>备注: <asp:TextBox ID="txtNote" runat="server" /></p>
        <p><asp:Button ID="SaveBtn" runat="server" Text="保存" OnClick="SaveBtn_Click" />
           <a href="Forms.aspx?ID=<%= HttpUtility.UrlEncode(Request.Params["ID"] ?? "") %>&amp;pageIndex=<%= HttpUtility.UrlEncode(Request.Params["pageIndex"] ?? "") %>">返回</a></p>
    </form>
</body>
</html>
