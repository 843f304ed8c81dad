<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.gongfu_manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工服管理</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工服管理</h2>
    </form>
</body>
</html>
