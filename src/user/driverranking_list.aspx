<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.driverranking_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机排行</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机排行</h2>
        <asp:HiddenField ID="hfCity" runat="server" />
        <asp:HiddenField ID="hfId" runat="server" />
        <p>司机姓名：<asp:TextBox ID="txtKey" runat="server" />
            日期：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" visible="false" />
            <select onchange="document.getElementById('hfCity').value=this.value"><option value="0">城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            <asp:DropDownList ID="ddlOrderType" runat="server">
                <asp:ListItem Value="-1">按时间</asp:ListItem>
                <asp:ListItem Value="1">完成单数</asp:ListItem>
                <asp:ListItem Value="2">五星单数</asp:ListItem>
                <asp:ListItem Value="3">收入</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <p>完成订单合计：<span id="allordercount"><%= allordercount %></span> 收入合计：<span id="allamount"><%= allamount %></span></p>
        <table id="list" border="1">
            <tr><th>司机</th><th>电话</th><th>城市</th><th>完成单数</th><th>五星单数</th><th>收入</th><th>日期</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr><td><%# Eval("driverName") %></td><td><%# Eval("driverTel") %></td><td><%# Eval("areaName") %></td><td><%# Eval("finishOrderCount") %></td><td><%# Eval("fiveStarOrderCount") %></td><td><%# Eval("orderSalary", "{0:0.00}") %></td><td><%# Eval("insertTime", "{0:yyyy-MM-dd}") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
