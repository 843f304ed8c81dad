<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.center" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理首页</title>
    <script src="js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>欢迎使用后台管理系统</h2>
        <asp:Literal ID="LitUpgrade" runat="server" />
        <asp:Literal ID="LitNotice" runat="server" />
    </form>
</body>
</html>
