<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.Deposit_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>保证金提取列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="finance_audit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>保证金提取列表</h2>
        <p>
            姓名/手机号：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="ddlBondStatus" runat="server">
                <asp:ListItem Value="-1">申请状态</asp:ListItem>
                <asp:ListItem Value="1">待审核</asp:ListItem>
                <asp:ListItem Value="2">同意</asp:ListItem>
                <asp:ListItem Value="3">拒绝</asp:ListItem>
            </asp:DropDownList>
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <p>保证金总和：<span id="totalWithdraw"><%= totalWithdraw %></span> 申请退还：<span id="totalIn"><%= totalIn %></span> 已退还：<span id="totalOut"><%= totalOut %></span></p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机号</th><th>城市</th><th>保证金</th><th>退款金额</th><th>提现至</th><th>提现账户</th><th>账户持有人</th><th>保证金订单号</th><th>时间</th><th>申请状态</th><th>处理状态</th><th>操作时间</th><th>操作</th></tr>
            <% foreach (var item in withList) { %>
            <tr>
                <td><%: item.name %></td><td><%: item.tel %></td><td><%: GetDriverCity(item.userId) %></td>
                <td><%= item.totalBalance %></td><td><%= item.amount %></td>
                <td><%: item.bankName %></td><td><%: item.bankNo %></td><td><%: item.bankUser %></td><td><%: item.bondTradeNo %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= GetApplyName(item.applyStatus.ToString()) %></td><td><%= GetDealName(item.dealStatus.ToString()) %></td>
                <td><%= item.dealTime %></td>
                <td><% if (item.applyStatus != 3 && item.dealStatus != 2) { %>
                    <input type="button" value="同意并退款" onclick="audit('deposit_list', 'id=<%= item.id %>&s=2&d=2')" />
                    <input type="button" value="拒绝" onclick="audit('deposit_list', 'id=<%= item.id %>&s=3&d=1')" />
                <% } %></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
