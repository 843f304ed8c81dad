<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.gongfu_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑工服申请</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑工服申请</h2>
    </form>
</body>
</html>
