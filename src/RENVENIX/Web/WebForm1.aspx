<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.WebForm1" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>WebForm1</title></head>
<body>
<form id="infoform" runat="server">
<asp:Button ID="Button1" runat="server" Text="获取素材" OnClick="Button1_Click" />
</form>
</body>
</html>
