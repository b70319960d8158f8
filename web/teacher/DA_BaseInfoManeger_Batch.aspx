<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DA_BaseInfoManeger_Batch" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>批量导入</title></head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <h3><asp:Literal ID="ltrTitle" runat="server" /></h3>
        <p><asp:HyperLink ID="hl_Template" runat="server" />
           <asp:LinkButton ID="LinkButton2" runat="server" Visible="false" OnClick="LinkButton2_Click">2015版新专业代码下载</asp:LinkButton></p>
        <p><asp:FileUpload ID="fu_Files" runat="server" /> <asp:Button ID="btnSave" runat="server" Text="导入" OnClick="btnSave_Click" /></p>
        <p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">导出现有数据</asp:LinkButton>
           <asp:Button ID="btnClearData" runat="server" Text="清空数据" OnClick="btnClearData_Click" OnClientClick="return confirm('确定清空这类数据?');" />
           <asp:Button ID="btnClose" runat="server" Text="返回" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
