<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserWithdraw_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>代言人提现列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="finance_audit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>代言人提现列表</h2>
        <p>
            姓名/手机号：<asp:TextBox ID="txtKey" runat="server" />
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机号</th><th>钱包总额</th><th>线上余额</th><th>线下余额</th><th>提现金额</th><th>提现至</th><th>提现账户</th><th>账户持有人</th><th>时间</th><th>申请状态</th><th>处理状态</th><th>操作时间</th><th>操作</th></tr>
            <% foreach (var item in withList) { %>
            <tr>
                <td><%: item.name %></td><td><%: item.tel %></td>
                <td><%= item.totalBalance %></td><td><%= item.onAmount %></td><td><%= item.offAmount %></td><td><%= item.amount %></td>
                <td><%: item.bankName %></td><td><%: item.bankNo %></td><td><%: item.bankUser %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= GetApplyName(item.applyStatus.ToString()) %></td><td><%= GetDealName(item.dealStatus.ToString()) %></td>
                <td><%= item.dealTime %></td>
                <td><% if (item.applyStatus != 3 && item.dealStatus != 2) { %>
                    <input type="button" value="同意并转账" onclick="audit('doendorserwithdraw', 'id=<%= item.id %>&s=2&d=2')" />
                    <input type="button" value="拒绝" onclick="audit('doendorserwithdraw', 'id=<%= item.id %>&s=3&d=1')" />
                <% } %></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
