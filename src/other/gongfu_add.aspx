<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.gongfu_add" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加工服申请</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>添加工服申请</h2>
    </form>
</body>
</html>
