<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.qusay.BusinessCooperation" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>商务合作</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>商务合作</h2>
        <p>手机号：<input id="searchKwd" /> 类型：<input id="selType" size="8" /> 处理状态：<select id="handleStatus"><option value="">全部</option><option value="false">未处理</option><option value="true">已处理</option></select> <input type="button" value="查询" onclick="load(1)" /></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            var url = "/admin/ajax/BusinessCooperation.ashx";
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet(url + "?action=list&limit=20&page=" + page + query(["searchKwd", "selType", "handleStatus"]), function (res) {
                    showRows("rows", res, [["Mobile", "手机号"], ["Name", "姓名"], ["City", "城市"], ["Type", "类型"], ["Content", "内容"], ["CreateTime", "登记时间"],
                        ["IsWorker", "是工人", yn], ["IsBusiness", "是司机", yn], ["IsHandler", "已处理", yn], ["HandlerResult", "处理结果"]],
                        function (r) { return r.IsHandler ? "" : link("处理", "handle(" + r.Id + ")"); });
                });
            }
            function handle(id) {
                var result = prompt("处理结果");
                if (result) ajaxPost(url + "?action=handle", { id: id, result: result }, function () { load(page); });
            }
            load(1);
        </script>
    </form>
</body>
</html>
