<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.cargrouporder_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车队订单详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车队订单详情</h2>
        <table id="group" border="1">
            <tr><th>标题</th><td><%= HttpUtility.HtmlEncode(orderGroup.title) %></td><th>城市</th><td><%= HttpUtility.HtmlEncode(orderGroup.areaName) %></td></tr>
            <tr><th>始发地</th><td><%= HttpUtility.HtmlEncode(orderGroup.startTitle) %> <%= HttpUtility.HtmlEncode(orderGroup.startAddress) %></td>
                <th>目的地</th><td><%= HttpUtility.HtmlEncode(orderGroup.endTitle) %> <%= HttpUtility.HtmlEncode(orderGroup.endAddress) %></td></tr>
            <tr><th>用车</th><td><%= GetCarName(orderGroup.carType) %> × <%= orderGroup.carCount %>（已推送 <%= orderGroup.pushStatus %>）</td><th>价格</th><td><%= orderGroup.totalAmount %></td></tr>
            <tr><th>状态</th><td id="groupStatus"><%= GetOrderGroupStatusName(orderGroup.status) %></td><th>支付</th><td id="groupPay"><%= orderGroup.isPay ? "已支付" : "未支付" %> <%= HttpUtility.HtmlEncode(orderGroup.payRemorks) %></td></tr>
        </table>
        <p>
            <asp:Button ID="btnSearch" runat="server" Text="刷新" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnPushOrder" runat="server" Text="推送订单" OnClick="btnPushOrder_Click" />
            <asp:Button ID="btnCancelOrder" runat="server" Text="取消订单" OnClick="btnCancelOrder_Click" />
            <asp:TextBox ID="IsPayOrderRemorks" runat="server" />
            <asp:Button ID="btnIsPayOrder" runat="server" Text="客户已线下支付" OnClick="btnIsPayOrder_Click" />
        </p>
        <table id="orders" border="1">
            <tr><th>订单号</th><th>司机</th><th>车牌号</th><th>金额</th><th>状态</th><th>取消</th><th>操作</th></tr>
            <% foreach (var item in orderList) { %>
            <tr>
                <td><%= item.orderNo %></td>
                <td><%= HttpUtility.HtmlEncode(item.grName) %></td>
                <td><%= item.carNo %></td>
                <td><%= item.totalAmount %></td>
                <td><%= item.status %></td>
                <td><%= item.cancelStatus == 0 ? "未取消" : "已取消" %></td>
                <td><a href="cargrouporder_edit.aspx?action=checkorderpackage&orderNo=<%= item.orderNo %>">确认服务项</a>
                    <a href="cargrouporder_edit.aspx?action=payorder&orderNo=<%= item.orderNo %>">支付检查</a></td>
            </tr>
            <% } %>
        </table>
        <div id="PageContent" runat="server"></div>
        <p><a href="cargrouporder_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
