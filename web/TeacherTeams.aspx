<%@ Page Language="C#" AutoEventWireup="true" Inherits="TeacherTeams" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>指定班级</title></head>
<body>
    <form id="form1" runat="server">
        <asp:CheckBoxList ID="ckbTeamList" runat="server" RepeatDirection="Horizontal" />
        <asp:Button ID="btnBindTeam" runat="server" Text="保存" OnClick="btnBindTeam_Click" />
    </form>
</body>
</html>
