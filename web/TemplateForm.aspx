<%@ Page Language="C#" AutoEventWireup="true" Inherits="TemplateForm" %>
