<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.promot_them" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>解冻司机</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>解冻司机</h2>
        <p>解冻原因：<textarea id="txtThemResult" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="解冻" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="window.close(); return false;" /></p>
    </form>
</body>
</html>
