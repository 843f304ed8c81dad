<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserSettings.endorserdriverWidthraw_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机推荐奖励列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/other/finance_audit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机推荐奖励列表</h2>
        <p>总提现：<span id="totalWithdraw"><%= totalWithdraw %></span>
            总首单奖励：<span id="totalFirst"><%= totalFirst %></span>
            总推荐奖励：<span id="totalBase"><%= totalBase %></span>
            收益：<span id="totalIn"><%= totalIn %></span>
            总推荐收益：<span id="totalDisIn"><%= totalDisIn %></span></p>
        <p>
            时间 <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="司机姓名或手机" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>钱包总额</th><th>金额</th><th>时间</th><th>类型</th><th>申请状态</th><th>转账状态</th><th>操作时间</th><th>操作</th></tr>
            <% foreach (var item in DriverInvite) { %>
            <tr>
                <td><%: GetUserNameById(item.userId.ToString()) %></td><td><%= item.totalBalance %></td><td><%= item.amount %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= item.type == 0 ? "提现" : GetType(item.type.ToString()) %></td>
                <td><%= GetApplyName(item.applyStatus.ToString()) %></td><td><%= GetDealName(item.dealStatus.ToString()) %></td><td><%= item.dealTime %></td>
                <td><% if (item.applyStatus == 1) { %>
                    <input type="button" value="同意" onclick="audit('disagreeendorserwidthraw', 'id=<%= item.id %>&s=2&d=2')" />
                    <input type="button" value="拒绝" onclick="audit('disagreeendorserwidthraw', 'id=<%= item.id %>&s=3&d=1')" />
                <% } %></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
