<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.AreaMonitor.AreaMonitorPanel" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>班长面板</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>班长面板</h2>
        <p><a href="AreaMonitorUserList.aspx">返回班长列表</a></p>
        <table id="panel" border="1"></table>
        <h3>订单趋势（近 120 天）</h3>
        <table id="chart" border="1"></table>
        <script>
            var userId = new URLSearchParams(location.search).get("userId") || "";
            var names = { AreaName: "区域", Lat: "纬度", Lng: "经度", Range: "配送范围（公里）", OrderCount: "分单总数", OrderAmount: "分单总金额", DistributeOrderCount: "已分单数",
                DistributeOrderAmount: "已分单金额", CompleteOrderCount: "完成单数", CompleteOrderAmount: "完成金额", CompleteRate: "完单率", GoodsComment: "平均评分", GoodsCommentRate: "好评率" };
            ajaxGet("AreaMonitor.ashx?action=mypanel&userId=" + encodeURIComponent(userId), function (res) {
                showRows("panel", { data: Object.keys(names).map(function (k) { return { name: names[k], value: (res.data || {})[k] }; }) }, [["name", "项目"], ["value", "数值"]]);
            });
            ajaxGet("AreaMonitor.ashx?action=myareaorderchart&userId=" + encodeURIComponent(userId), function (res) {
                var x = res.data && res.data.xAxis ? res.data.xAxis.data : [], y = x.length ? res.data.series[0].data : [];
                showRows("chart", { data: x.map(function (d, i) { return { date: d, count: y[i] }; }) }, [["date", "日期"], ["count", "订单数"]]);
                if (res.code !== 0) document.getElementById("chart").insertAdjacentHTML("afterend", "<p>订单趋势无法加载</p>");
            });
        </script>
    </form>
</body>
</html>
