<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.wxmsg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>微信消息</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>微信消息</h2>
    </form>
</body>
</html>
