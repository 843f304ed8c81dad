<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.dataSmsReportReg_list" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>注册统计</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>注册统计</h2>
        <p>订单总数：<%= basicOrderCount %> 工人数：<%= basicOrderIncome %> 货主数：<%= basicRegisterUserCount %> 司机数：<%= basicRegisterDriverCount %></p>
        <p>日期：<asp:TextBox ID="txtOrderStar" runat="server" /> 至 <asp:TextBox ID="txtOrderEnd" runat="server" /> <asp:Button ID="btnOrderSearch" runat="server" Text="查询" OnClick="btnOrderSearch_Click" /></p>
        <table id="days" border="1"></table>
        <script>dayTable("days", [<%= dayStr %>], [["工人注册", [<%= workercountstr %>]], ["工人开通会员", [<%= workervipcountstr %>]], ["司机注册", [<%= drivercountstr %>]],
            ["司机开通会员", [<%= drivervipcountstr %>]], ["货主注册", [<%= usercountstr %>]]]);</script>
    </form>
</body>
</html>
