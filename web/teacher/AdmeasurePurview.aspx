<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_AdmeasurePurview" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分配审核权限</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <asp:ListBox ID="roleList" runat="server" Visible="false" />
        <h4>角色</h4>
        <table border="1">
            <tr><th>角色</th><th>工作机构</th></tr>
            <asp:Repeater ID="rpRoleList" runat="server"><ItemTemplate>
            <tr class='<%# Eval("class") %>'><td><label><input type="radio" name="role" value='<%# Eval("角色") %>' onclick="showRole(this.value)" /> <%# Eval("职务") %></label></td><td><%# Eval("工作机构") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <h4>角色中的人员</h4>
        <div id="roleUsers"></div>
        <h4>人员</h4>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <asp:Label ID="Label1" runat="server" Text="姓名或登录名" />
            <asp:TextBox ID="txtSeachUserName" runat="server" />
            <asp:Button ID="SeachUserBtn" runat="server" Text="查询" OnClick="SeachUserBtn_Click" />
            <asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" DataKeyNames="UserID" AutoGenerateColumns="false"
                AllowPaging="true" PageSize="15" OnRowDataBound="GridView1_RowDataBound" OnPageIndexChanging="GridView1_PageIndexChanging">
                <Columns>
                    <asp:BoundField DataField="LoginName" HeaderText="登录名" />
                    <asp:BoundField DataField="UserName" HeaderText="姓名" />
                    <asp:BoundField DataField="ErJiYuanxi" HeaderText="二级部门院系" />
                    <asp:TemplateField><ItemTemplate>
                        <input type="button" value="加入所选角色" onclick="addRole('<%# Eval("UserID") %>', '<%# HttpUtility.JavaScriptStringEncode(Eval("UserName").ToString()) %>')" />
                        <input type="button" value="所属角色" onclick="showUser('<%# Eval("UserID") %>')" />
                        <a href='/TeacherTeams.aspx?login=<%# Eval("UserID") %>'>指定班级</a>
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Literal ID="Literal1" runat="server" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="LANBEREX.DORTELOR.DA.AdmeasurePurviewDA" SelectMethod="getUserList" OnSelecting="ObjectDataSource1_Selecting">
            <SelectParameters><asp:Parameter Name="likeName" Type="String" /></SelectParameters>
        </asp:ObjectDataSource>
    </form>
    <script type="text/javascript">
        var roleId = '';
        function showRole(id) { roleId = id; PageMethods.getUserRole(id, function (html) { document.getElementById('roleUsers').innerHTML = html; }); }
        function showUser(userid) { PageMethods.getUserRoleByUserID(userid, function (html) { document.getElementById('roleUsers').innerHTML = html; }); }
        function addRole(userid, username) {
            if (roleId == '') { alert('请先选择角色'); return; }
            PageMethods.AddUserRole(userid, roleId, username, function (r) {
                if (r == 'duo') alert('该人员已属于多个角色');
                else if (r == 'err') alert('添加失败');
                else showRole(roleId);
            });
        }
        function delRole(userid, roleid) {
            PageMethods.DelUserRole(userid, roleid, function (r) {
                if (r == 'err') alert('删除失败');
                else { var tr = document.getElementById(r); if (tr) tr.parentNode.removeChild(tr); }
            });
        }
    </script>
</body>
</html>
