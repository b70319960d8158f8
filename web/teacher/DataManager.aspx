<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DataManager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>数据备份与还原</title></head>
<body>
    <form id="form1" runat="server">
        <p><asp:CheckBox ID="CheckBox1" runat="server" Text="每小时自动备份" AutoPostBack="true" OnCheckedChanged="CheckBox1_CheckedChanged" /></p>
        <p><asp:Button ID="BackUpBtn" runat="server" Text="备份数据库" OnClick="BackUpBtn_Click" />
            <asp:Button ID="ClearBtn" runat="server" Text="清空数据库" OnClick="ClearBtn_Click" OnClientClick="return confirm('先备份, 再清空数据库, 确定?');" />
            <asp:Button ID="ClearBtn0" runat="server" Text="数据清理" OnClick="ClearBtn0_Click" OnClientClick="return confirm('删除各表单中的数据, 确定?');" /></p>
        <table id="table1" runat="server" border="1">
            <tr><td>
                <asp:DataList ID="DataList1" runat="server">
                    <HeaderTemplate>备份文件</HeaderTemplate>
                    <ItemTemplate><%# Eval("FileName") %>
                        <asp:Button ID="RestoreBtn" runat="server" Text="还原" CommandArgument='<%# Eval("FilePath") %>' OnClick="RestoreBtn_Click" OnClientClick="return confirm('用此备份还原数据库?');" />
                        <asp:Button ID="DelRestoreBtn" runat="server" Text="删除" CommandArgument='<%# Eval("FilePath") %>' OnClick="DelRestoreBtn_Click" OnClientClick="return confirm('确定删除?');" />
                    </ItemTemplate>
                </asp:DataList>
            </td></tr>
        </table>
    </form>
</body>
</html>
