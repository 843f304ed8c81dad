<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.bondwithdrawliushui_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>保证金流水列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>保证金流水列表</h2>
        <p>
            姓名/手机号：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="dllPayType" runat="server">
                <asp:ListItem Value="-1">支付方式</asp:ListItem>
                <asp:ListItem Value="1">微信</asp:ListItem>
                <asp:ListItem Value="2">支付宝</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="dllActionType" runat="server">
                <asp:ListItem Value="-1">交易类型</asp:ListItem>
                <asp:ListItem Value="0">司机缴纳保证金</asp:ListItem>
                <asp:ListItem Value="1">司机提取保证金</asp:ListItem>
                <asp:ListItem Value="2">工人缴纳保证金</asp:ListItem>
                <asp:ListItem Value="3">工人提取保证金</asp:ListItem>
                <asp:ListItem Value="4">司机缴纳严选认证费</asp:ListItem>
                <asp:ListItem Value="6">司机缴纳入驻认证费</asp:ListItem>
                <asp:ListItem Value="7">司机退入驻认证费</asp:ListItem>
                <asp:ListItem Value="8">工人缴纳入驻认证费</asp:ListItem>
            </asp:DropDownList>
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
            <asp:Button ID="btnExportAll" runat="server" Text="导出全部" OnClick="btnExportAll_Click" />
        </p>
        <p>缴纳合计：<span id="totalIn"><%= totalIn %></span> 保证金总和：<span id="totalWithdraw"><%= totalWithdraw %></span>
            退还合计：<span id="totalOut"><%= totalOut %></span> 余额：<span id="leftWithdraw"><%= leftWithdraw %></span></p>
        <table id="list" border="1">
            <tr><th>交易账户</th><th>电话</th><th>交易金额</th><th>交易类型</th><th>交易单号</th><th>交易状态</th><th>备注说明</th><th>城市</th><th>操作时间</th></tr>
            <% foreach (var item in withList) { %>
            <tr>
                <td><%: item.bargainType == 2 || item.bargainType == 3 || item.bargainType == 8 ? GetWorkerNameByid(item.userId.ToString()) : GetUserNameByid(item.userId.ToString()) %></td>
                <td><%: GetBusinessTel(item.userId) %></td><td><%= item.amount %></td>
                <td><%= GetBargainTypeName(item.bargainType.ToString()) %></td><td><%: item.bargainNo %></td>
                <td><%= GetStatusName(item.status.ToString()) %></td><td><%: item.remark %></td>
                <td><%: GetUserLocationCity(item.userId) %></td><td><%= item.insertTime.ToString("yyyy-MM-dd HH:mm") %></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
