<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.heatMap" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单热力图</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单热力图</h2>
        <p>日期：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:DropDownList ID="selOrdertype" runat="server">
                <asp:ListItem Value="0">全部订单</asp:ListItem>
                <asp:ListItem Value="1">搬家订单</asp:ListItem>
                <asp:ListItem Value="2">货运订单</asp:ListItem>
                <asp:ListItem Value="3">工人订单</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="selCity" runat="server"><asp:ListItem Value="">全部城市</asp:ListItem></asp:DropDownList>
            <input id="btnSearch" type="submit" runat="server" value="查询" /></p>
        <p>地图中心：<span id="center"><%= initLocation %></span></p>
        <table id="points" border="1"><tr><th>经度</th><th>纬度</th><th>订单数</th></tr></table>
        <script>
            // The points the map would draw (lng, lat, count); the map itself is an outside service.
            var driverLocation = <%= string.IsNullOrEmpty(driverLocation) ? "[]" : driverLocation %>;
            var initLocation = "<%= initLocation %>";
            driverLocation.forEach(function (p) {
                var row = document.getElementById("points").insertRow(-1);
                [p.lng, p.lat, p.count].forEach(function (v) { row.insertCell(-1).textContent = v; });
            });
        </script>
    </form>
</body>
</html>
