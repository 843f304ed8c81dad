<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderanduserreport_list" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>订单与用户报表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单与用户报表</h2>
        <p>完成订单（近 30 天）：<%= basicOrderCount %>（<%= basicOrderCountGrowth %>） 金额：<%= basicOrderIncome %>（<%= basicIncomeLastGrowth %>）</p>
        <p>今日注册货主：<%= basicRegisterUserCount %>（<%= basicRegisterUserGrowth %>） 今日注册司机：<%= basicRegisterDriverCount %>（<%= basicRegisterDriverGrowth %>）</p>
        <p>今年单车均价 金杯：<%= basicJinBeiAvgExpend %>（<%= basicJinBeiAvgExpendGrowth %>） 面包：<%= basicXianMianAvgExpend %>（<%= basicXianMianAvgExpendGrowth %>） 厢货：<%= basicXiangHuoAvgExpend %>（<%= basicXiangHuoAvgExpendGrowth %>）</p>
        <h3>订单统计（各时段）</h3>
        <p>日期：<asp:TextBox ID="txtOrderStar" runat="server" /> 至 <asp:TextBox ID="txtOrderEnd" runat="server" /> <asp:Button ID="btnOrderSearch" runat="server" Text="查询" OnClick="btnOrderSearch_Click" /></p>
        <table id="hours" border="1"></table>
        <h3>注册统计</h3>
        <p><asp:DropDownList ID="ddlUserType" runat="server"><asp:ListItem Value="1">货主</asp:ListItem><asp:ListItem Value="2">司机</asp:ListItem></asp:DropDownList>
            日期：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="regs" border="1"></table>
        <h3>订单数前五的城市</h3>
        <p><asp:DropDownList ID="ddlTopAreaType" runat="server"><asp:ListItem Value="0">订单数</asp:ListItem></asp:DropDownList> <asp:Button ID="btnTopSearch" runat="server" Text="查询" /></p>
        <table id="topArea" border="1"></table>
        <h3>完成订单数前十的城市</h3><table id="topFinished" border="1"></table>
        <h3>每月平均消费</h3><p>安卓</p><table id="avgAndroid" border="1"></table><p>iOS</p><table id="avgIOS" border="1"></table>
        <h3>每月注册货主（安卓共 <%= sumAndroidRegisterUserCount %>，iOS 共 <%= sumIOSRegisterUserCount %>）</h3>
        <p>安卓</p><table id="monthAndroid" border="1"></table><p>iOS</p><table id="monthIOS" border="1"></table>
        <h3>司机分布 <asp:Button ID="btnCarAreaDistrcut" runat="server" Text="刷新" /></h3>
        <table id="carArea" border="1"></table>
        <% if (totalOrderArray != null) { %>
        <script>
            var fin = <%= finishOrderArray %>, ios = <%= userRegisterIOSArray %>;
            table("hours", ["时段", "下单数", "完成数"], <%= totalOrderArray %>.map(function (t, i) { return [t.hour, t.orderCount, fin[i].orderCount]; }));
            table("regs", ["时段", "安卓", "iOS"], <%= userRegisterAndroidArray %>.map(function (t, i) { return [t.hour, t.orderCount, ios[i].orderCount]; }));
            var area = [["areaName", "城市"], ["orderCount", "订单数"]], avg = [["monthDate", "月份"], ["avgAmount", "平均消费"]], reg = [["monthDate", "月份"], ["registerCount", "注册数"]];
            objTable("topArea", <%= topFiveAreaByOrder %>, area); objTable("topFinished", <%= topTenAreaByFinishedOrdersArray %>, area);
            objTable("avgAndroid", <%= everyAvgAndroidExpendArray %>, avg); objTable("avgIOS", <%= everyAvgIOSExpendArray %>, avg);
            objTable("monthAndroid", <%= everyMonthAndroidRegisterUserArray %>, reg); objTable("monthIOS", <%= everyMonthIOSRegisterUserArray %>, reg);
            var mb = <%= mianBaoCarCountArray %>, jb = <%= jinBeiCarCountArray %>, xh = <%= xiangHuoCarCountArray %>;
            table("carArea", ["城市", "司机数", "面包", "金杯", "厢货"], <%= topFiveAreaByCarArray %>.map(function (a, i) { return [a.city, a.driverCount, mb[i], jb[i], xh[i]]; }));
        </script>
        <% } %>
    </form>
</body>
</html>
