<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.sendMoneyLogList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>奖励金发放记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>奖励金发放记录</h2>
        <p><asp:TextBox ID="txtKey" runat="server" placeholder="订单号" /> <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="logs" border="1" cellspacing="0" cellpadding="4">
            <tr><th>订单号</th><th>下单手机</th><th>应发总额</th><th>发放次数</th><th>最近发放</th><th>剩余金额</th><th>明细</th></tr>
            <% foreach (var l in SendMoneyLoglist) { %>
            <tr><td><%= l.orderNo %></td><td><%= getFromUser(l.orderNo) %></td><td><%= getTotalAmount(l.orderNo) %></td><td><%= getSendMoney(l.orderNo, 2) %></td>
                <td><%= getSendMoney(l.orderNo, 1) %></td><td><%= getBalanceAmount(l.orderNo) %></td>
                <td><a href="sendMoneyLogListdeDetails.aspx?orderno=<%= HttpUtility.UrlEncode(l.orderNo) %>">明细</a></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" Width="40" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
