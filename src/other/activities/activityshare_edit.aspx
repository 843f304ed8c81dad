<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activityshare_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>分享详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>分享详情</h2>
        <p><a href="activityshare_list.aspx">活动分享</a></p>
        <p>发起人：<span id="name"><%= ActivityShareModel.name %></span> 电话：<%= ActivityShareModel.tel %> 城市：<%= ActivityShareModel.areas %>
            发起时间：<%= ActivityShareModel.createTime %> 邀请人数：<span id="count"><%= ActivityShareCount %></span></p>
        <h3>邀请的用户</h3>
        <table id="list" border="1">
            <tr><th>姓名</th><th>电话</th><th>邀请时间</th></tr>
            <% foreach (var c in ActivityShareCorrelationList) { %>
            <tr><td><%= c.name %></td><td><%= c.tel %></td><td><%= c.createTime %></td></tr>
            <% } %>
        </table>
        <div id="PageContent1" runat="server"></div>
        <h3>首单优惠券</h3>
        <table id="discounts" border="1">
            <tr><th>金额(元)</th><th>状态</th><th>领取时间</th><th>到期时间</th><th>使用时间</th></tr>
            <% foreach (var d in UserDiscountList) { %>
            <tr><td><%= d.amount %></td><td><%= d.status == 1 ? "已使用" : "未使用" %></td><td><%= d.createTime %></td><td><%= d.timeOutDate %></td><td><%= d.useDate %></td></tr>
            <% } %>
        </table>
    </form>
</body>
</html>
