<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DA_BaseInfoManeger" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>基础数据</title>
    <script type="text/javascript">function SaveCallBack() { window.location.href = window.location.href; }</script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Literal ID="ltrTitle" runat="server" /></h3>
        <p><asp:TextBox ID="txtSearch" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
           <a href="DA_ManagerInfo_Add.aspx?type=<%= HttpUtility.UrlEncode(Request.Params["type"] ?? "") %>&amp;flag=add">添加</a>
           <asp:Button ID="ImportBtn" runat="server" Text="批量导入" OnClick="ImportBtn_Click" />
           <asp:Button ID="btnDeleteAll" runat="server" Text="全部删除" OnClick="btnDeleteAll_Click" OnClientClick="return confirm('确定删除全部数据?');" /></p>
        <table border="1">
            <asp:Repeater ID="repDis" runat="server" OnItemDataBound="repDis_ItemDataBound">
            <ItemTemplate><%# Container.ItemIndex == 0 ? "<tr><th>专业代码</th><th>专业名称</th><th>二级部门院系</th><th>操作</th></tr>" : "" %>
            <tr class="<%# Eval("class") %>"><td><%# Eval("专业代码") %></td><td><%# Eval("专业名称") %></td><td><%# Eval("部门名称") %></td>
                <td><asp:HiddenField ID="hFild" runat="server" Value='<%# Eval("专业代码") %>' /><a href="DA_ManagerInfo_Add.aspx?type=1&amp;flag=edit&amp;id=<%# HttpUtility.UrlEncode(Eval("专业代码").ToString()) %>">编辑</a></td></tr></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="repAsp" runat="server" OnItemDataBound="repAsp_ItemDataBound">
            <ItemTemplate><%# Container.ItemIndex == 0 ? "<tr><th>专业方向代码</th><th>专业方向名称</th><th>所属专业代码</th><th>所属专业名称</th><th>二级部门院系</th><th>操作</th></tr>" : "" %>
            <tr class="<%# Eval("class") %>"><td><%# Eval("专业方向代码") %></td><td><%# Eval("专业方向名称") %></td><td><%# Eval("所属专业代码") %></td><td><%# Eval("所属专业名称") %></td><td><%# Eval("部门名称") %></td>
                <td><asp:HiddenField ID="hFild" runat="server" Value='<%# Eval("专业方向代码") %>' /><a href="DA_ManagerInfo_Add.aspx?type=2&amp;flag=edit&amp;id=<%# HttpUtility.UrlEncode(Eval("专业方向代码").ToString()) %>">编辑</a></td></tr></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="repLes" runat="server" OnItemDataBound="repLes_ItemDataBound">
            <ItemTemplate><%# Container.ItemIndex == 0 ? "<tr><th>课程代码</th><th>课程名称</th><th>所属专业</th><th>专业方向</th><th>授课年级</th><th>课程类型</th><th>课程属性</th><th>课程性质</th><th>操作</th></tr>" : "" %>
            <tr class="<%# Eval("class") %>"><td><%# Eval("课程代码") %></td><td><%# Eval("课程名称") %></td><td><%# Eval("所属专业名称") %></td><td><%# Eval("专业方向名称") %></td>
                <td><%# Eval("授课年级") %></td><td><%# Eval("课程类型") %></td><td><%# Eval("课程属性") %></td><td><%# Eval("课程性质") %></td>
                <td><asp:HiddenField ID="hFild" runat="server" Value='<%# Eval("ID") %>' /><a href="DA_ManagerInfo_Add.aspx?type=3&amp;flag=edit&amp;id=<%# Eval("ID") %>">编辑</a></td></tr></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="repClassCode" runat="server">
            <HeaderTemplate><tr><th>班级代码</th><th>班级名称</th><th>学号</th><th>姓名</th><th>专业方向</th><th>操作</th></tr></HeaderTemplate>
            <ItemTemplate><tr class="<%# Eval("class") %>"><td><%# Eval("班级代码") %></td><td><%# Eval("班级名称") %></td><td><%# Eval("学生学号") %></td><td><%# Eval("学生姓名") %></td><td><%# Eval("专业方向名称") %></td>
                <td><a href="DA_ManagerInfo_Add.aspx?type=5&amp;flag=edit&amp;id=<%# HttpUtility.UrlEncode(Eval("学生学号").ToString()) %>">编辑</a></td></tr></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="repDepCode" runat="server">
            <HeaderTemplate><tr><th>部门代码</th><th>二级部门院系名称</th><th>操作</th></tr></HeaderTemplate>
            <ItemTemplate><tr class="<%# Eval("class") %>"><td><%# Eval("部门代码") %></td><td><%# Eval("部门名称") %></td>
                <td><a href="DA_ManagerInfo_Add.aspx?type=6&amp;flag=edit&amp;id=<%# HttpUtility.UrlEncode(Eval("部门代码").ToString()) %>">编辑</a></td></tr></ItemTemplate>
            </asp:Repeater>
            <asp:Repeater ID="repBaseCode" runat="server" OnItemDataBound="repBaseCode_ItemDataBound">
            <ItemTemplate><%# Container.ItemIndex == 0 ? "<tr><th>基地编号</th><th>校内实训基地名称/校外实训基地依托单位</th><th>二级部门院系</th><th>操作</th></tr>" : "" %>
            <tr class="<%# Eval("class") %>"><td><%# Eval("基地编号") %></td><td><%# Eval("基地名称") %></td><td><%# Eval("部门名称") %></td>
                <td><asp:HiddenField ID="hFild" runat="server" Value='<%# Eval("基地编号") %>' /><a href="DA_ManagerInfo_Add.aspx?type=7&amp;flag=edit&amp;id=<%# HttpUtility.UrlEncode(Eval("基地编号").ToString()) %>">编辑</a></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
        <p>共 <asp:Literal ID="litAllCount" runat="server" Text="0" /> 条, 每页 <asp:Literal ID="litPageSize" runat="server" /> 条,
           第 <asp:Literal ID="litCurrPage" runat="server" Text="1" />/<asp:Label ID="endPage" runat="server" Text="1" /> 页
           <asp:LinkButton ID="btnFirstPage" runat="server" OnClick="btnFirstPage_Click">首页</asp:LinkButton>
           <asp:LinkButton ID="btnPerPage" runat="server" OnClick="btnPerPage_Click">上一页</asp:LinkButton>
           <asp:LinkButton ID="btnNextPage" runat="server" OnClick="btnNextPage_Click">下一页</asp:LinkButton>
           <asp:LinkButton ID="btnLastPage" runat="server" OnClick="btnLastPage_Click">尾页</asp:LinkButton>
           <input type="text" id="txtCurrPage" runat="server" size="3" value="1" />
           <asp:LinkButton ID="btnGoPage" runat="server" OnClick="btnGoPage_Click">转到</asp:LinkButton></p>
    </form>
</body>
</html>
