<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.error" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>错误</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
