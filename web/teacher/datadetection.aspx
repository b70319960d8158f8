<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_datadetection" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>数据检测</title></head>
<body>
    <form id="form1" runat="server">
        <h3>数据检测</h3>
        <p><input type="button" value="检测" onclick="check()" /> <span id="result"></span></p>
    </form>
    <script type="text/javascript">
        // 以 AJAX 发出检测命令 (cmd), 页面答 {"result":"1"}
        function check() {
            var x = new XMLHttpRequest();
            x.open('POST', window.location.href, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.setRequestHeader('X-Requested-With', 'XMLHttpRequest');
            x.onreadystatechange = function () {
                if (x.readyState != 4 || x.status != 200) return;
                document.getElementById('result').innerHTML = JSON.parse(x.responseText).result == '1' ? '检测完成' : '检测失败';
            };
            x.send('cmd=check');
        }
    </script>
</body>
</html>
