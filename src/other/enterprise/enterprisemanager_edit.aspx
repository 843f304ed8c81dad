<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.enterprise.enterprisemanager_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>企业余额明细</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>企业余额明细</h2>
        <p>企业名称：<asp:TextBox ID="txtName" runat="server" ReadOnly="true" />
            余额：<asp:TextBox ID="txtBalance" runat="server" ReadOnly="true" />
            已支付订单金额：<asp:TextBox ID="txtRecharge" runat="server" ReadOnly="true" />
            <a href="enterpriserecharge_edit.aspx?id=<%: id %>">充值</a> <a href="enterprisemanager_list.aspx">返回列表</a></p>
        <h3>充值记录</h3>
        <table id="records" border="1">
            <tr><th>充值金额</th><th>赠送金额</th><th>状态</th><th>操作人</th><th>时间</th></tr>
            <% foreach (var r in recordList) { %>
            <tr><td><%= r.amount %></td><td><%= r.giveAmount %></td><td><%= r.status == 1 ? "已到账" : "待支付" %></td><td><%: r.operatorUser %></td><td><%= r.createTime.ToString("yyyy-MM-dd HH:mm") %></td></tr>
            <% } %>
        </table>
        <div id="pageRecharge" runat="server"></div>
        <h3>订单消费</h3>
        <table id="costs" border="1">
            <tr><th>订单编号</th><th>客户</th><th>地区</th><th>金额</th><th>下单时间</th><th>状态</th></tr>
            <% foreach (var o in orderCostList) { %>
            <tr><td><%: o.orderNo %></td><td><%: o.yhName %></td><td><%: o.areaName %></td><td><%= o.totalAmount %></td><td><%= o.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td></tr>
            <% } %>
        </table>
        <div id="pageCost" runat="server"></div>
    </form>
</body>
</html>
