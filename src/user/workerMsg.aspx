<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.workerMsg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>推送工人消息</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>推送消息给 <%: Request.QueryString["id"] %> 的全部工人</h2>
        <p><textarea id="txtFreezResult" runat="server" rows="5" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="确定推送" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="history.back();return false;" /></p>
    </form>
</body>
</html>
