<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.driverMsg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>推送司机消息</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>推送消息给 <%= Server.HtmlEncode(Request.QueryString["id"]) %> 的司机</h2>
        <p>消息内容：<textarea id="txtFreezResult" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="推送" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="window.close(); return false;" /></p>
    </form>
</body>
</html>
