<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_teacher_TeamInfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>班级信息</title></head>
<body></body>
</html>
