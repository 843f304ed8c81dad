<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderavgresponsetime" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>订单平均响应时间</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单平均响应时间</h2>
        <p>日期：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="days" border="1"></table>
        <script>
            var serial = <%= totalOrderServailArray %>, avg = <%= totalOrderAvgTimeArray %>, days = Object.keys(serial);
            table("days", ["日期", "下单数", "平均响应时间（分钟）"], days.map(function (d) { return [d, serial[d], avg[d]]; }));
        </script>
    </form>
</body>
</html>
