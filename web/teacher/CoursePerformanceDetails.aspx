<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_CoursePerformanceDetails" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课程表现详情</title></head>
<body>
    <h3>课程表现详情</h3>
    <p><a href="LessionManager.aspx">返回课程管理</a></p>
</body>
</html>
