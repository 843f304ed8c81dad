<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.memberwithdraw_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机会员费记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机会员费记录</h2>
        <p>
            姓名/手机/身份证 <asp:TextBox ID="txtKey" runat="server" />
            时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:DropDownList ID="ddlOpenCar" runat="server" /> <asp:DropDownList ID="ddlOpenCity" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
        </p>
        <p>会员费收入：<span id="totalAmount"><%= totalAmount %></span></p>
        <table id="list" border="1">
            <tr><th>司机</th><th>城市</th><th>金额</th><th>交易单号</th><th>状态</th><th>支付方式</th><th>支付城市</th><th>时间</th></tr>
            <% foreach (var v in UserVIPAccount) { %>
            <tr><td><%: GetUserName(v.userId, "") %></td><td><%: GetDriverCity(RENVENIX.Common.StringExt.ToGuid(v.userId)) %></td><td><%= v.amount %></td><td><%: v.orderTradeNo %></td>
                <td><%= GetStatus(v.status) %></td><td><%= GetPayType(v.payType) %></td><td><%: v.city %></td><td><%= v.createTime %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
