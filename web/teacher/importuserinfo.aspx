<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_importuserinfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入人员基本情况</title></head>
<body>
    <form id="form1" runat="server">
        <p><a href="/Template/人员基本情况信息表.xls">模板下载</a> <a href="usermanagerinfo.aspx">返回</a></p>
        <asp:FileUpload ID="fu_Files" runat="server" />
        <asp:Button ID="btnImport" runat="server" Text="导入" OnClick="btnImport_Click" />
    </form>
    <script type="text/javascript">
        function sucessinfo() { alert('导入成功'); window.location.href = 'usermanagerinfo.aspx'; }
    </script>
</body>
</html>
