<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.rewardActivities.rewardbonddetail_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>奖励明细</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>奖励明细</h2>
        <p>奖励合计：<span id="sumBonus"><%= GetSumBonusDetail %></span></p>
        <table id="list" border="1">
            <tr><th>司机</th><th>电话</th><th>城市</th><th>奖励类型</th><th>订单号</th><th>金额</th><th>时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# HttpUtility.HtmlEncode(GetUserNameById(Eval("userId"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(GetUserTelById(Eval("userId"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(GetUserCityById(Eval("userId"))) %></td>
                        <td><%# GetAwardType(Convert.ToInt32(Eval("type"))) %></td>
                        <td><%# Eval("orderNo") %></td>
                        <td><%# Eval("amount") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
