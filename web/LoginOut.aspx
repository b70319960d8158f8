<%@ Page Language="C#" AutoEventWireup="true" Inherits="LoginOut" %>
