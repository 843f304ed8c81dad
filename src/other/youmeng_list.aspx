<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.youmeng_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>友盟推送</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>友盟推送</h2>
    </form>
</body>
</html>
