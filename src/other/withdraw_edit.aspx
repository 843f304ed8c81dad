<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.withdraw_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>提现详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>提现详情</h2>
        <p><a href="withdraw_list.aspx">返回提现列表</a></p>
    </form>
</body>
</html>
