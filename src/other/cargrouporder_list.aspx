<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.cargrouporder_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车队订单列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车队订单列表</h2>
        <p>
            <asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="-1">订单状态</asp:ListItem>
                <asp:ListItem Value="0">进行中</asp:ListItem>
                <asp:ListItem Value="1">已完成</asp:ListItem>
                <asp:ListItem Value="2">已取消</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlCar" runat="server">
                <asp:ListItem Value="-1">用车类型</asp:ListItem>
                <asp:ListItem Value="1">面包车</asp:ListItem>
                <asp:ListItem Value="2">金杯</asp:ListItem>
                <asp:ListItem Value="3">厢货</asp:ListItem>
            </asp:DropDownList>
            标题/备注：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnAddOrder" runat="server" Text="新增车队订单" OnClick="btnAddOrder_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="groups" border="1">
            <tr><th>标题</th><th>城市</th><th>始发地</th><th>目的地</th><th>用车类型</th><th>用车数量</th><th>价格</th><th>进度</th><th>状态</th><th>支付</th><th>开始时间</th><th>备注</th><th>操作</th></tr>
            <% foreach (var item in orderList) { %>
            <tr>
                <td><%= HttpUtility.HtmlEncode(item.title) %></td>
                <td><%= HttpUtility.HtmlEncode(item.areaName) %></td>
                <td><%= HttpUtility.HtmlEncode(item.startTitle) %></td>
                <td><%= HttpUtility.HtmlEncode(item.endTitle) %></td>
                <td><%= GetCarName(item.carType) %></td>
                <td><%= item.carCount %></td>
                <td><%= item.totalAmount %></td>
                <td><%= item.pushStatus %>/<%= item.carCount %></td>
                <td><%= GetOrderGroupStatusName(item.status) %></td>
                <td><%= item.isPay ? "已支付" : "未支付" %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= HttpUtility.HtmlEncode(item.remark) %></td>
                <td><a href="cargrouporder_edit.aspx?groupid=<%= item.id %>&isEdit=false">查看</a>
                    <a href="cargrouporder_edit.aspx?groupid=<%= item.id %>&isEdit=true">管理</a></td>
            </tr>
            <% } %>
        </table>
        <p>每页<asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" />条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
