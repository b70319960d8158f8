<%@ Page Language="C#" AutoEventWireup="true" Inherits="aspx_ajax_page_MathScore" %>
