<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.sendMoneyLogListdeDetails" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>奖励金发放明细</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单 <%= HttpUtility.HtmlEncode(orderNo) %> 的奖励金发放明细</h2>
        <table id="details" border="1" cellspacing="0" cellpadding="4">
            <tr><th>金额</th><th>发放时间</th></tr>
            <% foreach (var l in SendMoneyLogDetailslist) { %>
            <tr><td><%= l.amount %></td><td><%= l.createTime %></td></tr>
            <% } %>
        </table>
        <p><a href="sendMoneyLogList.aspx">返回</a></p>
    </form>
</body>
</html>
