<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_DataAnalyseExportaspx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导出</title></head>
<body></body>
</html>
