<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.qusay.OrderTransaction" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>抖音支付流水</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>抖音支付流水</h2>
        <p><a href="DyOrder.aspx">返回抖音订单</a></p>
        <table id="rows" border="1"></table>
        <script>
            var orderno = new URLSearchParams(location.search).get("orderno") || "";
            function load() {
                ajaxGet("/admin/ajax/DyOrder.ashx?action=alist&orderno=" + encodeURIComponent(orderno), function (res) {
                    showRows("rows", res, [["orderNo", "订单号"], ["transactionNo", "交易单号"], ["payAmount", "金额"], ["status", "已支付", function (v) { return v === 1 ? "是" : "否"; }],
                        ["insertTime", "时间"], ["isRefund", "已退款", yn], ["refundTime", "退款时间"]],
                        function (r) { return r.status === 1 && !r.isRefund ? link("退款", "refund('" + r.id + "')") : ""; });
                });
            }
            function refund(id) {
                if (confirm("确定原路退款？")) ajaxPost("/admin/ajax/DyOrder.ashx?action=refund", { transactionId: id }, load);
            }
            load();
        </script>
    </form>
</body>
</html>
