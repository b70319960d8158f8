<%@ Page Language="C#" AutoEventWireup="true" Inherits="student_DA_InfoCollect" %>
