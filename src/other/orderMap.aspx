<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderMap" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单地图选点</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2 id="title"><%= addresstype == "1" ? "选择目的地" : "选择始发地" %></h2>
        <p>地点名称：<input id="poiName" /> 详细地址：<input id="poiAddress" /> 经纬度（经度,纬度）：<input id="poiLocation" />
            <button type="button" onclick="pick()">确定</button></p>
        <script>
            // 把选中的地点（name、address、location）写回下单页的地址框和 JSON 隐藏域
            function pick() {
                var v = { name: poiName.value, address: poiAddress.value, location: poiLocation.value };
                var w = window.opener || window.parent, p = '<%= addresstype == "1" ? "txtEnd" : "txtStart" %>';
                w.document.getElementById(p + 'AdressJson').value = JSON.stringify(v);
                w.document.getElementById(p + 'Adress').value = v.name;
                if (window.opener) { window.close(); }
            }
        </script>
    </form>
</body>
</html>
