<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.car_verify.verify_agree" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车贴验证通过</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>车贴验证通过</h2>
        <p>审核意见：<textarea id="txtThemResult" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="确定" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="window.close(); return false;" /></p>
    </form>
</body>
</html>
