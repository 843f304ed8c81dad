<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitysweepsstakesrecord_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>中奖记录</title>
    <script src="/admin/js/admin.js"></script>
    <script src="activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>中奖记录</h2>
        <p><a href="activitysweepsstakessettings_list.aspx">扫码抽奖</a></p>
        <table id="list" border="1">
            <tr><th>用户</th><th>奖品</th><th>中奖时间</th><th>状态</th><th>处理时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# HttpUtility.HtmlEncode(GetUserNameById(Eval("userId"))) %></td>
                        <td><%# GetContentById(Eval("activitySweepstakesSettingsItemId")) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td class="<%# GetClassName(Eval("isExchange")) %>"><%# GetDealStatus(Eval("isExchange")) %></td>
                        <td><%# Eval("exchageTime") %></td>
                        <td><%# (bool)Eval("isExchange") ? "" : "<a href=\"javascript:act('handle','" + Eval("id") + "')\">处理</a>" %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
