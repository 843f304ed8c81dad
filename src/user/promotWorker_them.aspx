<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.promotWorker_them" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>解冻工人</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>解冻工人</h2>
        <p>解冻原因<br /><textarea id="txtThemResult" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="确定解冻" OnClick="btnTuresh_Click" />
            <asp:Button ID="Button1" runat="server" Text="不解冻（撤销本次冻结）" OnClick="btnTuresh2_Click" /></p>
    </form>
</body>
</html>
