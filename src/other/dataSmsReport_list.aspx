<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.dataSmsReport_list" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>订单统计</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单统计</h2>
        <p>订单总数：<%= basicOrderCount %> 工人数：<%= basicOrderIncome %> 货主数：<%= basicRegisterUserCount %> 司机数：<%= basicRegisterDriverCount %></p>
        <p>日期：<asp:TextBox ID="txtOrderStar" runat="server" /> 至 <asp:TextBox ID="txtOrderEnd" runat="server" /> <asp:Button ID="btnOrderSearch" runat="server" Text="查询" OnClick="btnOrderSearch_Click" /></p>
        <table id="days" border="1"></table>
        <script>dayTable("days", [<%= dayStr %>], [["下单数", [<%= orderAddStr %>]], ["完成数", [<%= orderFinishStr %>]]]);</script>
    </form>
</body>
</html>
