<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_admin_SystemInit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>系统初始化</title></head>
<body>
    <form id="form1" runat="server">
        <p>清除各采集表单及运行记录中的数据 (用户、表单设置和基础代码保留)。</p>
        <p><asp:Button ID="btnInit" runat="server" Text="系统初始化" OnClick="btnInit_Click" OnClientClick="return initData();" /></p>
    </form>
    <script type="text/javascript">
        function initData() {
            if (!confirm('确定初始化系统?')) return false;
            var x = new XMLHttpRequest();
            x.open('POST', '../ajax/page/SysInit.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('userid=<%= getUser().UserID %>');
            alert(x.responseText.split('|')[1]);
            return false;
        }
    </script>
</body>
</html>
