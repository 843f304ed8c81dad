<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.noopenorder_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>未开通城市订单</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>未开通城市订单</h2>
        <p>
            <asp:DropDownList ID="ddlTerminalType" runat="server">
                <asp:ListItem Value="-1">下单终端</asp:ListItem>
                <asp:ListItem Value="1">公众号</asp:ListItem>
                <asp:ListItem Value="2">Android</asp:ListItem>
                <asp:ListItem Value="3">IOS</asp:ListItem>
                <asp:ListItem Value="4">小程序</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlCar" runat="server" />
            <asp:DropDownList ID="dllOrderWay" runat="server">
                <asp:ListItem Value="1">按下单时间</asp:ListItem>
                <asp:ListItem Value="2">按预约时间</asp:ListItem>
                <asp:ListItem Value="3">按完成时间</asp:ListItem>
            </asp:DropDownList>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"></select>
            <asp:HiddenField ID="hfCity" runat="server" Value="0" />
            <asp:HiddenField ID="hfId" runat="server" />
        </p>
        <p>
            货主手机号：<asp:TextBox ID="txtKey" runat="server" />
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <script>
            (function (sel, hf) {
                sel.add(new Option('城市', '0'));
                <% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>sel.add(new Option('<%= HttpUtility.JavaScriptStringEncode(c.name) %>', '<%= c.id %>'));
                <% } %>sel.value = hf.value;
            })(document.getElementById('selCity'), document.getElementById('hfCity'));
        </script>
        <table id="orders" border="1">
            <tr><th>订单号</th><th>城市</th><th>客户</th><th>手机号</th><th>下单时间</th><th>起点</th><th>终点</th><th>车型/工种</th><th>金额</th><th>是否已下单</th></tr>
            <% foreach (var item in orderList) { %>
            <tr>
                <td><a href="noopenorder_edit.aspx?no=<%= item.orderNo %>"><%= item.orderNo %></a></td>
                <td><%= HttpUtility.HtmlEncode(item.areaName) %></td>
                <td><%= HttpUtility.HtmlEncode(item.yhName) %></td>
                <td><%= isAdminControl ? item.shipperTel : FormatShipperTel(item.shipperTel) %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= HttpUtility.HtmlEncode(item.startAddress) %></td>
                <td><%= HttpUtility.HtmlEncode(item.endAddress) %></td>
                <td><%= item.OrderTypes == 3 ? GetWorkerNameByCode(item.grType) : GetCarNameByCode(item.grType) %></td>
                <td><%= item.totalAmount %></td>
                <td><%= GetStatusMsg(item.status, item.createTime, item.shipperTel) %></td>
            </tr>
            <% } %>
        </table>
        <p>每页<asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" />条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
