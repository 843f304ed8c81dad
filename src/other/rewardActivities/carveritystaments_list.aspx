<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.rewardActivities.carveritystaments_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车贴补助发放</title>
    <script src="/admin/js/admin.js"></script>
    <script src="../finance_audit.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车贴补助发放</h2>
        <p>姓名/手机：<asp:TextBox ID="txtKey" runat="server" />
            申请时间：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" /></p>
        <p>补助总额：<span id="totalWithdraw"><%= totalWithdraw %></span> 已同意：<span id="totalIn"><%= totalIn %></span> 已拒绝：<span id="totalDisIn"><%= totalDisIn %></span></p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机号</th><th>钱包总额</th><th>车贴补助金额</th><th>申请时间</th><th>申请状态</th><th>处理状态</th><th>操作时间</th><th>说明</th><th>操作</th></tr>
            <% foreach (var d in DriverAward) { %>
            <tr><td><%= HttpUtility.HtmlEncode(d.name) %></td><td><%= HttpUtility.HtmlEncode(d.tel) %></td><td><%= d.totalBalance %></td><td><%= d.awardAmount %></td>
                <td><%= d.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= GetApplyName(d.applyStatus.ToString()) %></td><td><%= GetDealName(d.dealStatus.ToString()) %></td><td><%= d.dealTime %></td><td><%= HttpUtility.HtmlEncode(d.reason) %></td>
                <td><% if (d.applyStatus != 3 && d.dealStatus != 2) { %><input type="button" value="同意并转账" onclick="audit('carveritystaments_list', 'id=<%= d.id %>&s=2&d=2&m=<%= d.awardAmount %>')" />
                    <input type="button" value="拒绝" onclick="audit('carveritystaments_list', 'id=<%= d.id %>&s=3&d=1&m=<%= d.awardAmount %>')" /><% } %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
