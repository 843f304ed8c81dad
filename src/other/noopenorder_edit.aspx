<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.noopenorder_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>未开通城市订单详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>未开通城市订单详情</h2>
        <asp:DropDownList ID="ddlStatus" runat="server" Visible="false" />
        <% if (OrderModel != null) { %>
        <table id="order" border="1">
            <tr><th>订单号</th><td id="orderNo"><%= OrderModel.orderNo %></td></tr>
            <tr><th>城市</th><td id="areaName"><%= HttpUtility.HtmlEncode(OrderModel.areaName) %></td></tr>
            <tr><th>客户</th><td><%= HttpUtility.HtmlEncode(OrderModel.yhName) %></td></tr>
            <tr><th>手机号</th><td><%= isAdminControl ? OrderModel.shipperTel : FormatShipperTel(OrderModel.shipperTel) %></td></tr>
            <tr><th>车型</th><td id="carName"><%= GetCarNameByCode(OrderModel.grType) %></td></tr>
            <tr><th>下单时间</th><td><%= OrderModel.createTime.ToString("yyyy-MM-dd HH:mm") %></td></tr>
            <tr><th>预约时间</th><td><%= OrderModel.bookTime.ToString("yyyy-MM-dd HH:mm") %></td></tr>
            <tr><th>起点</th><td><%= HttpUtility.HtmlEncode(OrderModel.startAddress) %></td></tr>
            <tr><th>经停</th><td><%= HttpUtility.HtmlEncode(OrderModel.stopAddress) %></td></tr>
            <tr><th>终点</th><td><%= HttpUtility.HtmlEncode(OrderModel.endAddress) %></td></tr>
            <tr><th>里程</th><td><%= OrderModel.totalDistance %></td></tr>
            <tr><th>金额</th><td id="totalAmount"><%= OrderModel.totalAmount %></td></tr>
            <tr><th>备注</th><td><%= HttpUtility.HtmlEncode(OrderModel.remark) %></td></tr>
        </table>
        <% } %>
        <p><a href="noopenorder_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
