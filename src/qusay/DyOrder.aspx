<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.qusay.DyOrder" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>抖音订单</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>抖音订单</h2>
        <p>订单号或货主手机：<input id="searchKwd" /> <input type="button" value="查询" onclick="load(1)" /></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet("/admin/ajax/DyOrder.ashx?action=list&limit=20&page=" + page + query(["searchKwd"]), function (res) {
                    showRows("rows", res, [["orderNo", "订单号"], ["shipperTel", "货主手机"], ["areaName", "城市"], ["JobName", "工种"], ["startAddress", "出发地"], ["endAddress", "目的地"],
                        ["bookTime", "预约时间"], ["createTime", "下单时间"], ["businessName", "接单人"], ["amountType", "计费方式"], ["totalAmount", "总金额"], ["IsMatchOrder", "匹配单"], ["status", "状态"]],
                        function (r) { return "<a href=\"OrderTransaction.aspx?orderno=" + encodeURIComponent(r.orderNo) + "\">交易流水" + (r.CanRefund ? "（可退款）" : "") + "</a>"; });
                });
            }
            load(1);
        </script>
    </form>
</body>
</html>
