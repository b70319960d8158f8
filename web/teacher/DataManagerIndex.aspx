<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_DataManagerIndex" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>数据管理</title></head>
<body>
    <form id="form1" runat="server">
        <p><input type="button" value="系统初始化" onclick="if (confirm('先备份, 再清空数据库, 确定?')) run('innit');" />
            <input type="button" value="数据清理" onclick="if (confirm('删除各表单中的数据, 确定?')) run('clear');" />
            <input type="button" value="一键计算" onclick="run('yijianjisuan');" />
            <a href="DataManager.aspx">备份与还原</a></p>
    </form>
    <script type="text/javascript">
        function run(cmd) {
            var x = new XMLHttpRequest();
            x.open('POST', 'DataManagerIndex.aspx', false);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
            x.send('cmd=' + cmd);
            alert(x.responseText.indexOf('"result":"1"') > 0 ? '执行完毕' : '执行失败');
        }
    </script>
</body>
</html>
