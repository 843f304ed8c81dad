<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.qushi_charge" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>收入趋势</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>收入趋势</h2>
        <p>
            <asp:DropDownList ID="dpTime" runat="server">
                <asp:ListItem Value="1">按日</asp:ListItem>
                <asp:ListItem Value="2">按月</asp:ListItem>
                <asp:ListItem Value="3">按年</asp:ListItem>
            </asp:DropDownList>
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="chart" border="1"></table>
        <script>
            var series = { '日期': <%= strDate %>, '线上收入': <%= strOnAmount %>, '线下收入': <%= strOffAmount %>, '提现': <%= strWithAmount %>, '平台': <%= strPlatAmount %> };
            for (var name in series) {
                var row = document.getElementById('chart').insertRow();
                row.insertCell().textContent = name;
                series[name].forEach(function (v) { row.insertCell().textContent = v; });
            }
        </script>
    </form>
</body>
</html>
