<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.promotWorker_tip" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>冻结工人</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>冻结工人</h2>
        <p>冻结时间
            <select id="FreezTimeSelect" runat="server">
                <option value="0">请选择冻结时间</option>
                <option value="1">冻结3天</option>
                <option value="2">永久冻结</option>
                <option value="3">冻结100年</option>
            </select>
            公告
            <select id="selNote" runat="server">
                <option value="0">发布冻结公告</option>
                <option value="1">不发布</option>
            </select></p>
        <p>冻结原因<br /><textarea id="txtFreezResult" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="确定冻结" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="history.back();return false;" /></p>
    </form>
</body>
</html>
