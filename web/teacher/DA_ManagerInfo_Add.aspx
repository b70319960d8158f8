<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DA_ManagerInfo_Add" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>基础数据</title>
    <script type="text/javascript">
        function SaveCallBack() { window.location.href = 'DA_BaseInfoManeger.aspx?type=<%= HttpUtility.JavaScriptStringEncode(Request.Params["type"] ?? "") %>'; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Literal ID="ltrTitle" runat="server" /></h3>
        <p><asp:Label ID="lab_TxtID" runat="server" />：<asp:TextBox ID="txtID" runat="server" /></p>
        <p><asp:Label ID="lab_TxtName" runat="server" />：<asp:TextBox ID="txtName" runat="server" /></p>
        <div id="erjiyuanxi" runat="server" visible="false">二级部门院系：<asp:DropDownList ID="ddlerjiyuanxi" runat="server" /></div>
        <div id="zhuanyedalei" runat="server" visible="false">专业大类：<asp:DropDownList ID="ddl_zhuanye_dalei" runat="server" onchange="daleiChanged()" /></div>
        <div id="zhuanyexiaolei" runat="server" visible="false">专业小类：<asp:DropDownList ID="ddl_zhuanye_xiaolei" runat="server" onchange="xiaoleiChanged()" /></div>
        <div id="zhuanyedaima" runat="server" visible="false">所属专业代码：<asp:DropDownList ID="ddl_Zhuanyedaima" runat="server" onchange="zhuanyeChanged()" /></div>
        <div id="zhuanyemingcheng" runat="server" visible="false">所属专业名称：<asp:DropDownList ID="ddl_zhuanyemingcheng" runat="server" onchange="sync()" /></div>
        <div id="trDis" runat="server" visible="false">所属专业：<asp:DropDownList ID="ddlDis" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDis_SelectedIndexChanged" /></div>
        <div id="trAsp" runat="server" visible="false">专业方向：<asp:DropDownList ID="ddlAsp" runat="server" /></div>
        <div id="trKechengleixing" runat="server" visible="false">课程类型：<asp:DropDownList ID="ddl_Kechengleixing" runat="server" /></div>
        <div id="trKechengshuxing" runat="server" visible="false">课程属性：<asp:DropDownList ID="ddl_Kechengshuxing" runat="server" /></div>
        <div id="trKechengxingzhi" runat="server" visible="false">课程性质：<asp:DropDownList ID="ddl_Kechengxingzhi" runat="server" /></div>
        <div id="SKNJ" runat="server" visible="false">授课年级：<asp:DropDownList ID="ddlSKNJ" runat="server" /></div>
        <div id="zhuanyefangxiangdaima" runat="server" visible="false">专业方向：<asp:DropDownList ID="ddlZhuanyefangxiang" runat="server" />
            学号：<asp:TextBox ID="stuNo" runat="server" /> 姓名：<asp:TextBox ID="stuName" runat="server" /></div>
        <asp:HiddenField ID="h_zhuanyexiaolei" runat="server" />
        <asp:HiddenField ID="h_zhuanyedaima" runat="server" />
        <asp:HiddenField ID="h_zhuanyemingcheng" runat="server" />
        <asp:HiddenField ID="hidID" runat="server" />
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
           <asp:Button ID="btnEdit" runat="server" Text="修改" OnClick="btnEdit_Click" Visible="false" />
           <asp:Button ID="btnBack" runat="server" Text="返回" /></p>
    </form>
    <script type="text/javascript">
        // 专业大类 → 小类 → 专业代码 → 专业名称 的联动; 选中的小类、专业代码、专业名称存入隐藏域, 保存时服务器读它们
        function v(id) { var e = document.getElementById(id); return e ? e.value : ''; }
        function sync() {
            document.getElementById('h_zhuanyexiaolei').value = v('ddl_zhuanye_xiaolei');
            document.getElementById('h_zhuanyedaima').value = v('ddl_Zhuanyedaima');
            document.getElementById('h_zhuanyemingcheng').value = v('ddl_zhuanyemingcheng');
        }
        function load(data, id, text, value, next) {
            var x = new XMLHttpRequest();
            x.open('POST', window.location.href, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
            x.onreadystatechange = function () {
                if (x.readyState != 4 || x.status != 200) return;
                var rows = JSON.parse(x.responseText), s = document.getElementById(id);
                s.options.length = 0;
                for (var i = 0; i < rows.length; i++) s.options.add(new Option(rows[i][text], rows[i][value]));
                next();
            };
            x.send(data);
        }
        function daleiChanged() {
            load('flag=getlist_dalei&daleidaima=' + encodeURIComponent(v('ddl_zhuanye_dalei')), 'ddl_zhuanye_xiaolei', 'xiaolei', '专业小类代码', xiaoleiChanged);
        }
        function xiaoleiChanged() {
            load('flag=getlist_xiaolei&daleidaima=' + encodeURIComponent(v('ddl_zhuanye_dalei')) + '&xiaoleidaima=' + encodeURIComponent(v('ddl_zhuanye_xiaolei')),
                'ddl_Zhuanyedaima', '专业代码', '专业代码', zhuanyeChanged);
        }
        function zhuanyeChanged() {
            load('flag=getlist_zhuanyedaima&daleidaima=' + encodeURIComponent(v('ddl_zhuanye_dalei')) + '&xiaoleidaima=' + encodeURIComponent(v('ddl_zhuanye_xiaolei'))
                + '&zhuanyedaima=' + encodeURIComponent(v('ddl_Zhuanyedaima')), 'ddl_zhuanyemingcheng', '专业名称', '专业名称', sync);
        }
        sync();
    </script>
</body>
</html>
