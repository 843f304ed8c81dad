<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserSettings.endorserOrder_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>代言用户关联订单列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>代言用户关联订单列表</h2>
        <p>
            <asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="-1">订单状态</asp:ListItem>
                <asp:ListItem Value="11000">支付完成</asp:ListItem>
                <asp:ListItem Value="11100">订单完成</asp:ListItem>
                <asp:ListItem Value="30700">工人支付完成</asp:ListItem>
                <asp:ListItem Value="30800">工人订单完成</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlCar" runat="server">
                <asp:ListItem Value="-1">用车类型</asp:ListItem>
                <asp:ListItem Value="1">面包车</asp:ListItem>
                <asp:ListItem Value="2">金杯</asp:ListItem>
                <asp:ListItem Value="3">厢货</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlTerminalType" runat="server">
                <asp:ListItem Value="-1">下单终端</asp:ListItem>
                <asp:ListItem Value="1">公众号</asp:ListItem>
                <asp:ListItem Value="2">Android</asp:ListItem>
                <asp:ListItem Value="3">IOS</asp:ListItem>
                <asp:ListItem Value="4">小程序</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="dllOrderWay" runat="server">
                <asp:ListItem Value="1">按下单时间</asp:ListItem>
                <asp:ListItem Value="2">按预约时间</asp:ListItem>
                <asp:ListItem Value="3">按完成时间</asp:ListItem>
            </asp:DropDownList>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" visible="false"></select>
            <select onchange="document.getElementById('hfCity').value=this.value"><option value="">城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %><option value="<%= c.id %>" <%= c.id.ToString() == hfCity.Value ? "selected" : "" %>><%: c.name %></option><% } %></select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="代言人、订单号或客户" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>代言人</th><th>代言人电话</th><th>订单编号</th><th>客户</th><th>城市</th><th>下单时间</th><th>预约时间</th><th>完成时间</th><th>始发地</th><th>目的地</th><th>司机</th><th>用车类型</th><th>状态</th></tr>
            <% foreach (var o in orderList) { %>
            <tr>
                <td><%: o.name %></td><td><%: o.tel %></td><td><%: o.orderNo %></td><td><%: o.yhName %></td><td><%: o.areaName %></td>
                <td><%= o.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= o.bookTime %></td><td><%= o.finishTime %></td>
                <td><%: o.startAddress %></td><td><%: o.endAddress %></td><td><%: o.grName %></td>
                <td><%= GetCarName(o.grType) %></td><td><%= GetOrderStatusName(o.status, o.cancelStatus) %></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
