<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.qusay.AreaMonitor_Config" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>区域经销商配置</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>区域经销商配置</h2>
        <p><a href="../AreaMonitor/AreaMonitorAdd.aspx">新增城市配置</a> | <a href="../AreaMonitor/AreaMonitorUserList.aspx">班长列表</a> |
            <a href="../AreaMonitor/AreaMonitorAreaList.aspx">区域列表</a> | <a href="../AreaMonitor/AreaMonitorMap.aspx">区域地图</a></p>
        <table id="rows" border="1"></table>
        <p id="rowsCount"></p>
        <script>
            ajaxGet("/admin/AreaMonitor/AreaMonitor.ashx?action=list", function (res) {
                showRows("rows", res, [["City", "城市"], ["DefaultRange", "默认配送范围（公里）"], ["Deposit", "押金"], ["OperationMobile", "运营电话"], ["OperationQrUrl", "运营二维码"],
                    ["IsEnable", "启用", yn], ["CreateTime", "创建时间"]],
                    function (r) { return "<a href=\"../AreaMonitor/AreaMonitorEdit1.aspx?id=" + r.Id + "\">编辑</a>"; });
            });
        </script>
    </form>
</body>
</html>
