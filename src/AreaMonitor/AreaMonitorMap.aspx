<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.AreaMonitor.AreaMonitorMap" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>区域地图</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>区域地图</h2>
        <p>城市：<select id="city"><option value="">全部</option></select> 姓名或手机：<input id="sereaKwd" /> <input type="button" value="查询" onclick="load(1)" /></p>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <h3>划定区域</h3>
        <p>班长：<input id="userId" size="40" /> 城市：<input id="areaCity" /> 区域名称：<input id="areaName" /></p>
        <p>纬度：<input id="lat" /> 经度：<input id="lng" /> <input type="button" value="保存区域" onclick="save()" /></p>
        <script>
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet("AreaMonitor.ashx?action=mapuserlist&limit=20&page=" + page + query(["city", "sereaKwd"]), function (res) {
                    showRows("rows", res, [["Name", "班长"], ["Mobile", "手机"], ["City", "城市"], ["Area", "区域"], ["AreaLat", "纬度"], ["AreaLng", "经度"], ["DistributionRange", "配送范围（公里）"]],
                        function (r) { return link("选择", "pick(" + JSON.stringify(r) + ")"); });
                });
            }
            function pick(r) {
                document.getElementById("userId").value = r.UserId;
                document.getElementById("areaCity").value = r.City || "";
                document.getElementById("areaName").value = r.Area || "";
                document.getElementById("lat").value = r.AreaLat;
                document.getElementById("lng").value = r.AreaLng;
            }
            function save() {
                ajaxPost("AreaMonitor.ashx", { action: "updatearea", userId: val("userId"), city: val("areaCity"), areaName: val("areaName"), lat: val("lat"), lng: val("lng") },
                    function () { load(page); });
            }
            document.getElementById("userId").value = new URLSearchParams(location.search).get("userId") || "";
            loadCities("city", function () { load(1); });
        </script>
    </form>
</body>
</html>
