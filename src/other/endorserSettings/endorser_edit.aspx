<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserSettings.endorser_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>代言人详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>代言人详情</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>姓名：<asp:TextBox ID="txtEndorserName" runat="server" /></p>
        <p>手机：<span id="tel"><%: Endorser.tel %></span> 专属码：<span id="uniqcode"><%: Endorser.uniqcode %></span> 城市：<%: Endorser.city %>
            职业：<span id="profession"><%: Endorsers %></span> <%= GetUserAuth(Endorser.flag) %></p>
        <p>总金额：<asp:TextBox ID="txtEndorserTotalAmount" runat="server" /></p>
        <p>服务项：<span id="packages"><%: strPackage %></span></p>
        <p>支付宝账户：<asp:TextBox ID="BondAccount" runat="server" ReadOnly="true" />
            解绑原因：<asp:TextBox ID="txtRemoveAccount" runat="server" />
            <asp:Button ID="btnRemoveAccount" runat="server" Text="解除绑定" OnClick="btnRemoveAccount_Click" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /> <a href="endorser_list.aspx">返回列表</a></p>

        <h3>推荐用户（<span id="userCount"><%= endorserByUserCount %></span>人，完成订单 <span id="finishCount"><%= endorserByUserFinishOrderCount %></span> 单）</h3>
        <table id="users" border="1">
            <tr><th>姓名</th><th>手机</th><th>绑定时间</th><th>完成订单</th></tr>
            <% foreach (var u in userListByEndorserList) { %>
            <tr><td><%: u.name %></td><td><%: u.tel %></td><td><%= u.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= u.finishedOrderCount %></td></tr>
            <% } %>
        </table>
        <div id="PageContent1" runat="server"></div>

        <h3>推荐用户的完成订单</h3>
        <table id="orders" border="1">
            <tr><th>订单编号</th><th>客户</th><th>城市</th><th>始发地</th><th>目的地</th><th>司机</th><th>完成时间</th><th>金额</th><th>状态</th></tr>
            <% foreach (var o in OrderList) { %>
            <tr><td><%: o.orderNo %></td><td><%: o.yhName %></td><td><%: o.areaName %></td><td><%: o.startAddress %></td><td><%: o.endAddress %></td>
                <td><%: o.grName %></td><td><%= o.finishTime %></td><td><%= o.totalAmount %></td><td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td></tr>
            <% } %>
        </table>
        <div id="PageContent" runat="server"></div>

        <h3>提现记录</h3>
        <table id="withdraws" border="1">
            <tr><th>提现金额</th><th>钱包总额</th><th>提现至</th><th>提现账户</th><th>申请时间</th><th>申请状态</th><th>转账状态</th><th>操作时间</th></tr>
            <% foreach (var w in WithdrawList) { %>
            <tr><td><%= w.amount %></td><td><%= w.totalBalance %></td><td><%: w.bankName %></td><td><%: w.bankNo %></td><td><%= w.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= GetApplyName(w.applyStatus.ToString()) %></td><td><%= GetDealName(w.dealStatus.ToString()) %></td><td><%= w.dealTime %></td></tr>
            <% } %>
        </table>
        <div id="page2" runat="server"></div>
    </form>
</body>
</html>
