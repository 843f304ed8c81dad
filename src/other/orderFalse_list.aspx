<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderFalse_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单展示列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单展示列表</h2>
        <p>
            <a href="orderFalse_list.aspx?ordertypes=0">全部订单</a>
            <a href="orderFalse_list.aspx?ordertypes=1">搬家订单</a>
            <a href="orderFalse_list.aspx?ordertypes=2">货运订单</a>
            <a href="orderFalse_list.aspx?ordertypes=3">工人订单</a>
        </p>
        <p>
            <asp:DropDownList ID="ddlSurvivalState" runat="server">
                <asp:ListItem Value="-1">存活备注</asp:ListItem>
                <asp:ListItem Value="0">无备注</asp:ListItem>
                <asp:ListItem Value="1">有备注</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="-1">订单状态</asp:ListItem>
                <asp:ListItem Value="10000">待抢单</asp:ListItem>
                <asp:ListItem Value="10100">已抢单</asp:ListItem>
                <asp:ListItem Value="10901">待支付</asp:ListItem>
                <asp:ListItem Value="11000">支付完成</asp:ListItem>
                <asp:ListItem Value="11100">订单完成</asp:ListItem>
                <asp:ListItem Value="20000">货运待抢单</asp:ListItem>
                <asp:ListItem Value="20700">货运支付完成</asp:ListItem>
                <asp:ListItem Value="30100">工人已抢单</asp:ListItem>
                <asp:ListItem Value="30700">工人支付完成</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlTerminalType" runat="server">
                <asp:ListItem Value="-1">下单终端</asp:ListItem>
                <asp:ListItem Value="1">公众号</asp:ListItem>
                <asp:ListItem Value="2">Android</asp:ListItem>
                <asp:ListItem Value="3">IOS</asp:ListItem>
                <asp:ListItem Value="4">小程序</asp:ListItem>
            </asp:DropDownList>
            <span id="ddlCar1" runat="server"><asp:DropDownList ID="ddlCar" runat="server" /></span>
            <asp:DropDownList ID="dllOrderWay" runat="server">
                <asp:ListItem Value="1">按下单时间</asp:ListItem>
                <asp:ListItem Value="2">按预约时间</asp:ListItem>
                <asp:ListItem Value="3">按完成时间</asp:ListItem>
            </asp:DropDownList>
            <span id="ddlCancelStatus1" runat="server">
                <asp:DropDownList ID="ddlCancelStatus" runat="server">
                    <asp:ListItem Value="-1">取消状态</asp:ListItem>
                    <asp:ListItem Value="1">接单后取消</asp:ListItem>
                    <asp:ListItem Value="0">未接单取消</asp:ListItem>
                </asp:DropDownList>
            </span>
            <span id="Div1" runat="server">
                <asp:DropDownList ID="ddlMoveHomeType" runat="server">
                    <asp:ListItem Value="-1">计费方式</asp:ListItem>
                    <asp:ListItem Value="0">计时/里程计费</asp:ListItem>
                    <asp:ListItem Value="1">计量/客户出价</asp:ListItem>
                    <asp:ListItem Value="2">客户出价</asp:ListItem>
                </asp:DropDownList>
            </span>
            <asp:DropDownList ID="ddlTousu" runat="server">
                <asp:ListItem Value="-1">投诉状态</asp:ListItem>
                <asp:ListItem Value="0">未投诉</asp:ListItem>
                <asp:ListItem Value="1">已投诉</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlCancelRemork" runat="server" />
        </p>
        <p>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"></select>
            <asp:HiddenField ID="hfCity" runat="server" Value="0" />
            <asp:HiddenField ID="hfId" runat="server" />
            手机号/订单号：<asp:TextBox ID="txtKey" runat="server" />
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <script>
            (function (sel, hf) {
                sel.add(new Option('城市', '0'));
                <% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>sel.add(new Option('<%= HttpUtility.JavaScriptStringEncode(c.name) %>', '<%= c.id %>'));
                <% } %>sel.value = hf.value;
            })(document.getElementById('selCity'), document.getElementById('hfCity'));
        </script>
        <div id="toggleDivData" runat="server">
            订单数：<span id="ordercount"><%= ordercount %></span>
            总计：<span id="totalAmount"><%= totalAmount %></span>
            已支付：<span id="totalPayAmount"><%= totalPayAmount %></span>
        </div>
        <table id="orders" border="1">
            <tr><th>订单号</th><th>城市</th><th>客户</th><th>手机号</th><th>下单时间</th><th>预约时间</th><th>起点</th><th>终点</th><th>司机/工人</th><th>车型/工种</th><th>金额</th><th>终端</th><th>状态</th></tr>
            <% foreach (var item in orderList) { %>
            <tr>
                <td><a href="order_edit.aspx?no=<%= item.orderNo %>"><%= item.orderNo %></a></td>
                <td><%= HttpUtility.HtmlEncode(item.areaName) %></td>
                <td><%= HttpUtility.HtmlEncode(item.yhName) %></td>
                <td><%= isAdminControl ? item.shipperTel : FormatShipperTel(item.shipperTel) %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= item.bookTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= HttpUtility.HtmlEncode(item.startAddress) %></td>
                <td><%= HttpUtility.HtmlEncode(item.endAddress) %></td>
                <td><%= HttpUtility.HtmlEncode(item.grName) %></td>
                <td><%= GetWorkerOrDriverName(item.grType, item.OrderTypes) %></td>
                <td><%= item.totalAmount %></td>
                <td><%= GetOrderTerminalType(item.TerminalType, item.isCarGroupOrder) %></td>
                <td><%= GetOrderFalseStatusName(item.status, item.cancelStatus, item.bookTime) %></td>
            </tr>
            <% } %>
        </table>
        <p>每页
            <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='orderFalse_list.aspx?pageSize='+this.value">
                <asp:ListItem>10</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>50</asp:ListItem><asp:ListItem>100</asp:ListItem>
            </asp:DropDownList>条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
