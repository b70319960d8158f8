<%@ Page Language="C#" AutoEventWireup="true" Inherits="teacher_Data_Edit" %>
