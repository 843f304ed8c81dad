<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.PlatformIncomeAndPayment_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>平台损益明细</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>平台损益明细</h2>
        <p>
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>平台佣金</th><th>订单数</th><th>代言人费用</th><th>车贴奖励</th><th>订单奖励</th><th>推荐奖励</th><th>会员费收入</th><th>代金券使用</th><th>税收金额</th><th>应付司机金额</th><th>司机提现金额</th><th>司机未提现金额</th><th>保证金总额</th><th>保证金提现总额</th><th>保证金未提现总额</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("totalRevenueIncome") %></td><td><%# Eval("totalOrderNumber") %></td><td><%# Eval("totalEndorserPayment") %></td>
                        <td><%# Eval("totalCarAwardPayment") %></td><td><%# Eval("totalOrderAwardPayment") %></td><td><%# Eval("totalRecodedAwardPayment") %></td>
                        <td><%# Eval("totalVipSheepIncome") %></td><td><%# Eval("totalConponPayment") %></td><td><%# Eval("totalTaxPayment") %></td>
                        <td><%# Eval("totalDriverIncome") %></td><td><%# Eval("totalDriverIncomeWathdraw") %></td><td><%# Eval("totalDriverIncomeDisWathdraw") %></td>
                        <td><%# Eval("totalDriverBondMoney") %></td><td><%# Eval("totalDriverBondMoneyWathdraw") %></td><td><%# Eval("totalDriverBondMoneyDisWathdraw") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
