<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.senddiscount_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发券审核列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>发券审核列表</h2>
        <table id="records" border="1" cellspacing="0" cellpadding="4">
            <tr><th>货主</th><th>优惠券</th><th>原因</th><th>操作人</th><th>状态</th><th>申请时间</th><th>操作</th></tr>
            <% foreach (var r in recordList) { %>
            <tr><td><%: GetUserName(r.userId) %></td><td><%= GetDiscountName(r.discountId) %></td><td><%= HttpUtility.HtmlEncode(r.reason) %></td>
                <td><%= r.operatorUser %></td><td><%= (RENVENIX.Content.Model.DiscountRecordStatus)r.status %></td><td><%= r.insertTime %></td>
                <td><% if (r.status == 0) { %><a href="javascript:act('action=senddiscount&id=<%= r.id %>&flag=1')">审核通过</a> <a href="javascript:act('action=senddiscount&id=<%= r.id %>&flag=2')">审核拒绝</a><% } %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" Width="40" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
