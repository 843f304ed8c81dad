<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.dataSmsReportAmount_list" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>金额统计</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>金额统计</h2>
        <p>订单总数：<%= basicOrderCount %> 工人数：<%= basicOrderIncome %> 货主数：<%= basicRegisterUserCount %> 司机数：<%= basicRegisterDriverCount %></p>
        <p>日期：<asp:TextBox ID="txtOrderStar" runat="server" /> 至 <asp:TextBox ID="txtOrderEnd" runat="server" /> <asp:Button ID="btnOrderSearch" runat="server" Text="查询" OnClick="btnOrderSearch_Click" /></p>
        <table id="days" border="1"></table>
        <script>dayTable("days", [<%= dayStr %>], [["工人包月会员", [<%= workercountstr %>]], ["工人抢单包", [<%= workervipcountstr %>]], ["司机包月会员", [<%= drivercountstr %>]],
            ["司机抢单包", [<%= drivervipcountstr %>]], ["订单金额", [<%= usercountstr %>]], ["完成订单金额", [<%= userfinishstr %>]]]);</script>
    </form>
</body>
</html>
