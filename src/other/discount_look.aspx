<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.discount_look" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>优惠券领取情况</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>优惠券领取情况</h2>
        <% if (discount != null) { %>
        <p id="discount">说明：<%: discount.describe %> 金额：<%= discount.amount %> 满额可用：<%= discount.minAmount %> 总数：<%= discount.totalCount %> 已领：<%= discount.getCount %></p>
        <% } %>
        <table id="list" border="1">
            <tr><th>用户</th><th>手机</th><th>城市</th><th>获取方式</th><th>面额</th><th>状态</th><th>领取时间</th><th>使用时间</th><th>过期时间</th></tr>
            <% foreach (var u in userDiscountList) { %>
            <tr><td><%: u.User?.name %></td><td><%: u.User?.tel %></td><td><%: u.city %></td><td><%= GetDiscountGetTypeName(u.getType.ToString()) %></td><td><%= u.amount %></td>
                <td><%= u.status == 0 ? "未使用" : "已使用" %></td><td><%= u.createTime %></td><td><%= u.useDate %></td><td><%= u.timeOutDate %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
        <p><a href="/admin/settings/discount_list.aspx">返回优惠券列表</a></p>
    </form>
</body>
</html>
