<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.order.order_list" %>
<%@ Register TagPrefix="uc" TagName="Order_SurvivalState" Src="~/admin/controls/Order_SurvivalState.ascx" %>
<%@ Register TagPrefix="uc" TagName="Order_Status" Src="~/admin/controls/Order_Status.ascx" %>
<%@ Register TagPrefix="uc" TagName="Order_TerminalType" Src="~/admin/controls/Order_TerminalType.ascx" %>
<%@ Register TagPrefix="uc" TagName="Order_CarType" Src="~/admin/controls/Order_CarType.ascx" %>
<%@ Register TagPrefix="uc" TagName="Order_CancelStatus" Src="~/admin/controls/Order_CancelStatus.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pub_AreaSelect" Src="~/admin/controls/Pub_AreaSelect.ascx" %>
<%@ Register TagPrefix="uc" TagName="Order_CancelRemark" Src="~/admin/controls/Order_CancelRemark.ascx" %>
<%@ Register TagPrefix="uc" TagName="Order_SortType" Src="~/admin/controls/Order_SortType.ascx" %>
<%@ Register TagPrefix="uc" TagName="Pub_DateRang" Src="~/admin/controls/Pub_DateRang.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单管理</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单管理</h2>
        <p>
            <uc:Order_SurvivalState ID="Order_SurvivalState" runat="server" />
            <uc:Order_Status ID="Order_Status" runat="server" />
            <uc:Order_TerminalType ID="Order_TerminalType" runat="server" />
            <uc:Order_CarType ID="Order_CarType" runat="server" />
            <uc:Order_CancelStatus ID="Order_CancelStatus" runat="server" />
            <uc:Pub_AreaSelect ID="Pub_AreaSelect" runat="server" />
            <uc:Order_CancelRemark ID="Order_CancelRemark" runat="server" />
            <uc:Order_SortType ID="Order_SortType" runat="server" />
            <uc:Pub_DateRang ID="Pub_DateRang" runat="server" />
        </p>
        <p>
            手机号/订单号：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <div id="toggleDivData" runat="server">
            <table id="orders" border="1">
                <tr><th>订单号</th><th>客户</th><th>预约时间</th><th>起点</th><th>终点</th><th>司机</th><th>车型</th><th>金额</th><th>状态</th></tr>
                <% foreach (var item in orderList) { %>
                <tr>
                    <td><%= item.orderNo %></td>
                    <td><%= HttpUtility.HtmlEncode(item.yhName) %></td>
                    <td><%= item.bookTime.ToString("yyyy-MM-dd HH:mm") %></td>
                    <td><%= HttpUtility.HtmlEncode(item.startAddress) %></td>
                    <td><%= HttpUtility.HtmlEncode(item.endAddress) %></td>
                    <td><%= HttpUtility.HtmlEncode(item.grName) %></td>
                    <td><%= GetCarName(item.grType) %></td>
                    <td><%= item.totalAmount %></td>
                    <td><%= GetOrderStatusName(item.status, item.cancelStatus) %></td>
                </tr>
                <% } %>
            </table>
        </div>
        <p>
            每页
            <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='order_list.aspx?pageSize='+this.value">
                <asp:ListItem Value="10">10</asp:ListItem>
                <asp:ListItem Value="20">20</asp:ListItem>
                <asp:ListItem Value="30">30</asp:ListItem>
                <asp:ListItem Value="50">50</asp:ListItem>
                <asp:ListItem Value="100">100</asp:ListItem>
            </asp:DropDownList>
            条
        </p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
