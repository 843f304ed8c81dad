<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.a" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>文章</title></head>
<body>
<h1><%= model == null ? "文章不存在" : model.title %></h1>
<div><asp:Literal ID="litTxt" runat="server" /></div>
</body>
</html>
