<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.orderMsg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单信息</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单信息</h2>
        <% if (model == null) { %><p id="notFound">订单不存在</p><% } else { %>
        <table id="order" border="1" cellspacing="0" cellpadding="4">
            <tr><th>订单号</th><td><%= model.orderNo %></td><th>状态</th><td><%= GetOrderStatusName(model.status, model.cancelStatus) %></td></tr>
            <tr><th>城市</th><td><%= model.areaName %></td><th>下单时间</th><td><%= model.createTime %></td></tr>
            <tr><th>客户</th><td><%= model.yhName %> <%= model.yhTel %></td><th>司机</th><td><%= model.grName %> <%= model.carNo %></td></tr>
            <tr><th>出发地</th><td><%= model.startAddress %></td><th>目的地</th><td><%= model.endAddress %></td></tr>
            <tr><th>金额</th><td><%= model.totalAmount %></td><th>备注</th><td><%= HttpUtility.HtmlEncode(model.remark) %></td></tr>
        </table>
        <% } %>
        <p><textarea id="txtFreezResult" runat="server" rows="3" cols="50"></textarea></p>
    </form>
</body>
</html>
