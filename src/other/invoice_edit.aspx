<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.invoice_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发票详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>发票详情</h2>
        <p>发票抬头：<asp:TextBox ID="txtname" runat="server" /> 税号：<asp:TextBox ID="txtcode" runat="server" />
            <asp:HiddenField ID="hfId" runat="server" />
            <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
        <p id="info">类型：<%= GetInvoiceTypeName(invoice.type.ToString()) %> 种类：<%= GetInvoiceCategoryname(invoice.category) %>
            金额：<%= invoice.amount %> 内容：<%: invoice.content %> 收件人：<%: invoice.userName %> <%: invoice.userTel %> <%: invoice.userAddress %>
            状态：<%= GetInvoiceStatusName(invoice.status.ToString()) %> 申请时间：<%= invoice.createTime %></p>
        <table id="orders" border="1">
            <tr><th>订单号</th><th>下单时间</th><th>金额</th><th>状态</th></tr>
            <% foreach (var o in orderList) { %>
            <tr>
                <td><% if (isCanLink) { %><a href="liushui_list.aspx?no=<%: o.orderNo %>"><%: o.orderNo %></a><% } else { %><%: o.orderNo %><% } %></td>
                <td><%= o.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= o.totalAmount %></td><td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td>
            </tr>
            <% } %>
        </table>
        <div id="PageContent" runat="server"></div>
        <p><a href="invoice_list.aspx">返回发票列表</a></p>
    </form>
</body>
</html>
