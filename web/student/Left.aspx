<%@ Page Language="C#" AutoEventWireup="true" Inherits="student_Left" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>菜单</title></head>
<body>
    <form id="form1" runat="server">
        <h4>我的角色</h4>
        <div><asp:Literal ID="Menu" runat="server" /></div>
        <asp:Literal ID="Literal1" runat="server" Visible="false" Text="没有可填报的表单" />
        <p><a href="PermissionList.aspx" target="mainFrame">我的表单</a></p>
        <h4>数据填报</h4>
        <div id="tree"></div>
    </form>
    <script type="text/javascript">
        // 将服务器输出的 zNodes (表单分类及其表单) 显示为链接列表
        if (typeof zNodes != 'undefined') {
            var h = '';
            for (var i = 0; i < zNodes.length; i++) {
                h += '<div>' + zNodes[i].name + '<ul>';
                var c = zNodes[i].children || [];
                for (var j = 0; j < c.length; j++) h += '<li><a href="' + c[j].url + '" target="' + c[j].target + '">' + c[j].name + '</a></li>';
                h += '</ul></div>';
            }
            document.getElementById('tree').innerHTML = h;
        }
    </script>
</body>
</html>
