<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.shipperdatastatistics_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>货主数据统计</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>货主数据统计</h2>
        <p>时间 <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            <asp:DropDownList ID="ddlappType" runat="server">
                <asp:ListItem Value="-1">全部终端</asp:ListItem><asp:ListItem Value="1">公众号</asp:ListItem><asp:ListItem Value="2">Android</asp:ListItem>
                <asp:ListItem Value="3">IOS</asp:ListItem><asp:ListItem Value="4">小程序</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlCity" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="统计" OnClick="btnSearch_Click" /></p>
        <table border="1" cellspacing="0" cellpadding="4">
            <tr><th>注册货主数</th><td id="userCount"><%= currentUserCount %></td></tr>
            <tr><th>完成订单数</th><td id="finishedCount"><%= finishedOrderCount %></td></tr>
            <tr><th>取消订单数</th><td id="cancelCount"><%= cancelOrderCount %></td></tr>
            <tr><th>订单合计</th><td><span id="totalCount" runat="server"></span></td></tr>
            <tr><th>完成率</th><td><span id="finishedPercentage" runat="server"></span></td></tr>
        </table>
    </form>
</body>
</html>
