<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.ManagePage" %>
