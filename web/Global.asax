<%@ Application Inherits="ASP.global_asax" ClassName="DortelorApplication" Language="C#" %>
