<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.cartype_show" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>选择车型</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>选择车型</h2>
        <p>红色的车型本城市已经加入。</p>
        <asp:CheckBoxList ID="cartypenameslist" runat="server" RepeatDirection="Horizontal" RepeatColumns="6" />
        <p><asp:Button ID="btnTuresh" runat="server" Text="确定" OnClick="btnTuresh_Click" /> <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="history.back(); return false;" /></p>
    </form>
</body>
</html>
