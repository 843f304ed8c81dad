<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.fanancialsummary_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>平台财务数据汇总</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>平台财务数据汇总</h2>
        <p>
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>日期</th><th>业务流水</th><th>平台抽成</th><th>利润</th><th>订单量</th><th>应纳税额</th><th>净利润</th><th>应付司机收入</th><th>提现金额</th><th>提现差额</th><th>应付司机保证金</th><th>提取保证金</th><th>保证金差额</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("yearDate") %>-<%# Eval("monthDate") %></td>
                        <td><%# GetPlatformPipelining(Eval("totalRevenueIncome"), Eval("totalDriverIncome")) %></td>
                        <td><%# Eval("totalRevenueIncome") %></td>
                        <td><%# GetPlatformProfit(Eval("totalRevenueIncome"), Eval("totalDriverIncome"), Eval("totalEndorserPayment"), Eval("totalCarAwardPayment"), Eval("totalOrderAwardPayment"), Eval("totalRecodedAwardPayment"), Eval("totalConponPayment")) %></td>
                        <td><%# Eval("totalOrderNumber") %></td><td><%# Eval("totalTaxPayment") %></td>
                        <td><%# GetPlatformNetProfit(Eval("totalRevenueIncome"), Eval("totalDriverIncome"), Eval("totalEndorserPayment"), Eval("totalCarAwardPayment"), Eval("totalOrderAwardPayment"), Eval("totalRecodedAwardPayment"), Eval("totalConponPayment"), Eval("totalTaxPayment")) %></td>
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
