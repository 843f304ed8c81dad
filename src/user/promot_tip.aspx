<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.promot_tip" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>冻结司机</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>冻结司机</h2>
        <p>冻结时间：<select id="FreezTimeSelect" runat="server">
            <option value="0">请选择冻结时间</option>
            <option value="3">3天</option>
            <option value="6">6天</option>
            <option value="-1">永久</option>
            <option value="30">30天</option>
        </select>
            公告：<select id="selNote" runat="server">
            <option value="1">不发布公告</option>
            <option value="0">发布公告</option>
        </select></p>
        <p>冻结原因：<textarea id="txtFreezResult" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="冻结" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="window.close(); return false;" /></p>
    </form>
</body>
</html>
