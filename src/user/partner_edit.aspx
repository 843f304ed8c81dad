<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.partner_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>合伙人详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidValue" runat="server" />
        <h2>合伙人详情</h2>
        <table border="1" cellspacing="0" cellpadding="4">
            <tr><th>姓名</th><td id="partnerName"><%= Shipper.name %></td><th>手机</th><td><%= Shipper.tel %></td></tr>
            <tr><th>城市</th><td><%= Shipper.city %></td><th>第三方昵称</th><td><%= GetThirdPartyName(Shipper.id) %></td></tr>
            <tr><th>负责人</th><td><%= Shipper.managerUser %></td><th>市场区域</th><td><%= Shipper.marketArea %></td></tr>
            <tr><th>余额</th><td><%= Shipper.totalBalance %></td><th>注册时间</th><td><%= Shipper.createTime %></td></tr>
        </table>
        <p><asp:Button ID="Button1" runat="server" Text="清除短信验证码" OnClick="Button1_Click" /> <a href="userpartner.aspx">返回列表</a></p>
        <h3>推荐的订单</h3>
        <div id="Div1" runat="server">
            <table id="orders" border="1" cellspacing="0" cellpadding="4">
                <tr><th>订单号</th><th>下单手机</th><th>金额</th><th>佣金</th><th>时间</th></tr>
                <% foreach (var o in OrderList) { %>
                <tr><td><%= o.orderNo %></td><td><%= o.tel %></td><td><%= o.amount %></td><td><%= o.brokerage %></td><td><%= o.createTime %></td></tr>
                <% } %>
            </table>
        </div>
        <div id="PageContent" runat="server"></div>
        <h3>下级合伙人</h3>
        <div id="Div2" runat="server">
            <table id="children" border="1" cellspacing="0" cellpadding="4">
                <tr><th>姓名</th><th>手机</th><th>推荐单量</th><th>注册时间</th></tr>
                <% foreach (var c in childList) { %>
                <tr><td><a href="partner_edit.aspx?id=<%= c.id %>"><%= c.name %></a></td><td><%= c.tel %></td><td><%= GetChildOrderCount(c.id) %></td><td><%= c.createTime %></td></tr>
                <% } %>
            </table>
        </div>
        <h3>自己下的订单</h3>
        <table id="myorders" border="1" cellspacing="0" cellpadding="4">
            <tr><th>订单号</th><th>金额</th><th>时间</th></tr>
            <% foreach (var o in MyOrderList) { %>
            <tr><td><%= o.orderNo %></td><td><%= o.amount %></td><td><%= o.createTime %></td></tr>
            <% } %>
        </table>
    </form>
</body>
</html>
