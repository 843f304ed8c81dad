<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activityexchangerecord_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>兑换记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>兑换记录</h2>
        <p><a href="activityexchangesetting_list.aspx">兑换码</a></p>
        <table id="list" border="1">
            <tr><th>兑换码</th><th>奖品</th><th>用户</th><th>兑换时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("code") %></td>
                        <td><%# GetContentById(Eval("activityExchangeSettingId")) %></td>
                        <td><%# HttpUtility.HtmlEncode(GetUserNameById(Eval("userId"))) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="activityexchangerecord_edit.aspx?id=<%# Eval("activityExchangeSettingId") %>">奖品</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
