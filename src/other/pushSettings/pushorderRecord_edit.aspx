<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.pushSettings.pushorderRecord_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单推送详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单推送详情</h2>
        <p>订单号：<asp:LinkButton ID="orderNo" runat="server" />
            <% if (PushOrderRecordLog != null) { %> 最近推送：<%= PushOrderRecordLog.createTime.ToString("yyyy-MM-dd HH:mm:ss") %> 共 <%= PushOrderRecordLogList.Count %> 条<% } %></p>
        <table id="list" border="1">
            <tr><th>用户</th><th>设备</th><th>推送类型</th><th>范围(公里)</th><th>距离(公里)</th><th>推送时间</th></tr>
            <% foreach (var r in PushOrderRecordLogList) { %>
            <tr><td><%: GetUserName(r.userId) %></td><td><%= HttpUtility.HtmlEncode(r.mobileId) %></td><td><%= r.pushType %></td><td><%= r.range %></td><td><%= r.distance %></td><td><%= r.createTime.ToString("yyyy-MM-dd HH:mm:ss") %></td></tr>
            <% } %>
        </table>
        <p><a href="pushorderRecord_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
