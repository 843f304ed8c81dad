<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.driverbonus_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机奖励列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机奖励列表</h2>
        <asp:HiddenField ID="hfCity" runat="server" />
        <asp:HiddenField ID="hfId" runat="server" />
        <p><asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selProvince" runat="server" visible="false" /><select id="selCity" runat="server" visible="false" />
            <select onchange="document.getElementById('hfCity').value=this.value"><option value="0">城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            月份：<asp:TextBox ID="txtStar" runat="server" Width="80" placeholder="yyyy-MM" />
            电话或姓名：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" /></p>
        <table id="list" border="1">
            <tr><th>司机姓名</th><th>电话</th><th>城市</th><th>当月完成数量</th><th>五星订单</th><th>累计领取金额</th></tr>
            <% foreach (var b in bonuslist) { %>
            <tr><td><%= b.name %></td><td><%= b.tel %></td><td><%= b.city %></td><td><%= b.finishedTotalOrderCount %></td><td><%= b.finishedStartOrderCount %></td><td><%= b.totalAmount %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
