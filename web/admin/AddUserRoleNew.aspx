<%@ Page Language="C#" AutoEventWireup="true" Inherits="admin_AddUserRoleNew" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>编辑角色人员</title></head>
<body>
    <form id="form1" runat="server">
        <input type="hidden" id="hidRoleId" runat="server" />
        <p><a href="Authority.aspx?pageIndex=<%= Server.UrlEncode(Request.Params["pageIndex"]) %>">返回角色列表</a></p>
        <ul>
            <asp:Repeater ID="rptList" runat="server"><ItemTemplate>
            <li class='<%# Eval("class") %>'><a href='AddUserRoleNew.aspx?RoleID=<%# Server.UrlEncode(hidRoleId.Value) %>&erji=<%# Server.UrlEncode(Eval("部门名称").ToString()) %>'><%# Eval("部门名称") %></a></li>
            </ItemTemplate></asp:Repeater>
        </ul>
        <p><asp:Label ID="positionID" runat="server" /></p>
        <span id="cbxAll" runat="server" visible="false"><label><input type="checkbox" id="checkAll" runat="server" value="checkAll" onclick="setAll(this)" /> 全选</label></span>
        <div id="users">
            <asp:Repeater ID="rptCheck" runat="server"><ItemTemplate>
            <label><input type="checkbox" name="userId" value='<%# Eval("UserID") %>' <%# Eval("ISCheck") %> onclick="setRole(this.checked, [this.value])" /> <%# Eval("UserName") %>(<%# Eval("LoginName") %>)</label>
            </ItemTemplate></asp:Repeater>
        </div>
    </form>
    <script type="text/javascript">
        // 勾选或取消后在本页保存: type=checkAll, dataID = true|false@用户ID,用户ID
        function setRole(checked, ids) {
            var x = new XMLHttpRequest();
            x.open('GET', 'AddUserRoleNew.aspx?type=checkAll&RoleID=' + document.getElementById('hidRoleId').value + '&dataID=' + checked + '@' + ids.join(','), true);
            x.send();
        }
        function setAll(box) {
            var boxes = document.getElementsByName('userId'), ids = [];
            for (var i = 0; i < boxes.length; i++) { boxes[i].checked = box.checked; ids.push(boxes[i].value); }
            setRole(box.checked, ids);
        }
    </script>
</body>
</html>
