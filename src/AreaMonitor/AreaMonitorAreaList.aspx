<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.AreaMonitor.AreaMonitorAreaList" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>区域列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>区域列表</h2>
        <p>城市：<select id="city"><option value="">全部</option></select> 区域或手机：<input id="sereaKwd" /> <input type="button" value="查询" onclick="load(1)" /></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet("AreaMonitor.ashx?action=arealist&limit=20&page=" + page + query(["city", "sereaKwd"]), function (res) {
                    showRows("rows", res, [["Area", "区域"], ["City", "城市"], ["Name", "班长"], ["Mobile", "手机"], ["AreaLat", "纬度"], ["AreaLng", "经度"], ["DistributionRange", "配送范围（公里）"]],
                        function (r) { return link("修改范围", "range('" + r.UserId + "')") + "<a href=\"AreaMonitorMap.aspx?userId=" + r.UserId + "\">移动区域</a>"; });
                });
            }
            function range(userId) {
                var km = prompt("配送范围（公里）");
                if (km) ajaxPost("AreaMonitor.ashx", { action: "changerange", userId: userId, range: km }, function () { load(page); });
            }
            loadCities("city", function () { load(1); });
        </script>
    </form>
</body>
</html>
