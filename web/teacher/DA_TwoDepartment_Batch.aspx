<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DA_TwoDepartment_Batch" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>二级院系批量导入</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <h3>二级院系批量导入</h3>
        <p><asp:HyperLink ID="hl_Template" runat="server" /></p>
        <p><asp:FileUpload ID="fu_Files" runat="server" /> <asp:Button ID="btnSave" runat="server" Text="导入" OnClick="btnSave_Click" /></p>
        <p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">导出二级院系</asp:LinkButton>
           <asp:Button ID="btnClearData" runat="server" Text="清空二级院系" OnClick="btnClearData_Click" OnClientClick="return confirm('确定清空全部二级院系?');" />
           <asp:Button ID="btnClose" runat="server" Text="返回" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
