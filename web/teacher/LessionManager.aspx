<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_LessionManager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课程管理</title></head>
<body>
    <h3>课程管理</h3>
    <ul>
        <li><a href="DA_BaseInfoManeger.aspx?type=3">课程代码维护</a></li>
        <li><a href="DA_BaseInfoManeger_Batch.aspx?type=3">课程信息批量维护</a></li>
        <li><a href="CoursePerformanceDetails.aspx">课程表现详情</a></li>
    </ul>
</body>
</html>
