<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.shipper_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>货主详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidValue" runat="server" />
        <h2>货主详情</h2>
        <table border="1" cellspacing="0" cellpadding="4">
            <tr><th>姓名</th><td id="shipperName"><%= Shipper.name %></td><th>手机</th><td id="shipperTel"><%= Shipper.tel %></td></tr>
            <tr><th>性别</th><td><%= GetSexName(Shipper.sex) %></td><th>城市</th><td><%= Shipper.city %></td></tr>
            <tr><th>第三方昵称</th><td><%= GetThirdPartyName(Shipper.id) %></td><th>余额</th><td><%= Shipper.totalBalance %></td></tr>
            <tr><th>注册时间</th><td><%= Shipper.createTime %></td><th>状态</th><td><%= GetUserLockName(Shipper.isLock) %></td></tr>
        </table>
        <p><asp:Button ID="btnSendDiscount" runat="server" Text="发放优惠券" UseSubmitBehavior="false"
                OnClientClick="location.href='senddiscount.aspx?id='+document.getElementById('hidValue').value;return false;" />
            <asp:Button ID="Button1" runat="server" Text="清除短信验证码" OnClick="Button1_Click" />
            <a href="shipper_list.aspx">返回列表</a></p>
        <h3>订单</h3>
        <table id="orders" border="1" cellspacing="0" cellpadding="4">
            <tr><th>订单号</th><th>城市</th><th>金额</th><th>状态</th><th>下单时间</th><th>操作</th></tr>
            <% foreach (var o in OrderList) { %>
            <tr><td><a href="orderMsg.aspx?id=<%= o.orderNo %>"><%= o.orderNo %></a></td><td><%= o.areaName %></td><td><%= o.totalAmount %></td>
                <td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td><td><%= o.createTime %></td>
                <td><a href="shipperSendMsg.aspx?id=<%= o.orderNo %>">重新推送</a></td></tr>
            <% } %>
        </table>
        <div id="PageContent" runat="server"></div>
        <h3>推送消息</h3>
        <div id="Div1" runat="server">
            <table id="messages" border="1" cellspacing="0" cellpadding="4">
                <tr><th>标题</th><th>内容</th><th>时间</th></tr>
                <% foreach (var m in messageList) { %>
                <tr><td><%= HttpUtility.HtmlEncode(m.title) %></td><td><%= HttpUtility.HtmlEncode(m.content) %></td><td><%= m.createTime %></td></tr>
                <% } %>
            </table>
        </div>
    </form>
</body>
</html>
