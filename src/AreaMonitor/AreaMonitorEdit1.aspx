<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.AreaMonitor.AreaMonitorEdit" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>编辑区域经销商配置</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑区域经销商配置</h2>
        <p>城市：<select id="City"></select></p>
        <p>默认配送范围（公里）：<input id="DefaultRange" /></p>
        <p>押金：<input id="Deposit" /></p>
        <p>运营电话：<input id="OperationMobile" /></p>
        <p>运营二维码：<input id="OperationQrUrl" size="50" /> <input type="file" onchange="upload(this)" /></p>
        <p>启用：<select id="IsEnable"><option value="true">是</option><option value="false">否</option></select></p>
        <p><input type="button" value="保存" onclick="save({ action: 'edit', Id: id })" /> <a href="../qusay/AreaMonitor_Config.aspx">返回</a></p>
        <script>
            var fields = ["City", "DefaultRange", "Deposit", "OperationMobile", "OperationQrUrl", "IsEnable"];
            function save(data) {
                fields.forEach(function (f) { data[f] = val(f); });
                ajaxPost("AreaMonitor.ashx", data, function (j) { if (j.code === 0) location.href = "../qusay/AreaMonitor_Config.aspx"; });
            }
            function upload(input) {
                var data = new FormData();
                data.append("file", input.files[0]);
                ajaxPost("../qusay/file.ashx", data, function (j) { if (j.code === 200) document.getElementById("OperationQrUrl").value = j.data[0]; });
            }
            var id = new URLSearchParams(location.search).get("id");
            loadCities("City", function () {
                ajaxGet("AreaMonitor.ashx?action=info&id=" + id, function (res) {
                    var sel = document.getElementById("City");
                    if (res.data && !Array.prototype.some.call(sel.options, function (o) { return o.value === res.data.City; })) sel.add(new Option(res.data.City, res.data.City));
                    fields.forEach(function (f) { if (res.data) document.getElementById(f).value = String(res.data[f] == null ? "" : res.data[f]); });
                });
            });
        </script>
    </form>
</body>
</html>
