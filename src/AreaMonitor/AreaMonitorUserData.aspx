<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.AreaMonitor.AreaMonitorUserData" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>班长区域订单</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>班长区域订单</h2>
        <p><a href="AreaMonitorUserList.aspx">返回班长列表</a></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            var userId = new URLSearchParams(location.search).get("userId") || "";
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet("AreaMonitor.ashx?action=myareaorder&limit=10&page=" + page + "&userId=" + encodeURIComponent(userId), function (res) {
                    showRows("rows", res, [["orderNo", "订单号"], ["areaName", "城市"], ["startAddress", "出发地"], ["endAddress", "目的地"], ["totalAmount", "金额"], ["status", "状态"], ["createTime", "下单时间"]]);
                });
            }
            load(1);
        </script>
    </form>
</body>
</html>
