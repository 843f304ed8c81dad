<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.shipperSendMsg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单重新推送</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单重新推送</h2>
        <p><textarea id="txtFreezResult" runat="server" rows="5" cols="50"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="重新推送" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" UseSubmitBehavior="false" OnClientClick="history.back();return false;" /></p>
    </form>
</body>
</html>
