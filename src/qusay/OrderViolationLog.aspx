<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.qusay.OrderViolationLog" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>订单违规记录</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单违规记录</h2>
        <p>订单号或手机号：<input id="searchKwd" /> 处理状态：<select id="handleStatus"><option value="">全部</option><option value="false">未处理</option><option value="true">已处理</option></select>
            订单取消：<select id="orderCancelStatus"><option value="">全部</option><option value="0">未取消</option><option value="1">货主取消</option><option value="2">司机取消</option><option value="3">系统取消</option></select>
            <input type="button" value="查询" onclick="load(1)" /></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            var url = "/admin/ajax/OrderViolationLog.ashx";
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet(url + "?action=list&limit=20&page=" + page + query(["searchKwd", "handleStatus", "orderCancelStatus"]), function (res) {
                    showRows("rows", res, [["OrderNo", "订单号"], ["Mobile", "手机号"], ["Content", "违规内容"], ["CreateTime", "时间"], ["IsHandle", "已消除", yn], ["HandleResult", "处理结果"]],
                        function (r) { return r.IsHandle ? "" : link("消除", "change(" + r.Id + ")"); });
                });
            }
            function change(id) {
                if (confirm("确定消除该违规记录？")) ajaxPost(url + "?action=change", { vid: id }, function () { load(page); });
            }
            load(1);
        </script>
    </form>
</body>
</html>
