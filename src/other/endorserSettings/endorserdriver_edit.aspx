<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserSettings.endorserdriver_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机邀请详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机邀请详情</h2>
        <p>姓名：<span id="name"><%: V_DriverInviteModel.name %></span> 手机：<%: V_DriverInviteModel.tel %> 专属码：<%: V_DriverInviteModel.uniqCode %> 城市：<%: V_DriverInviteModel.city %></p>
        <p>邀请人数：<span id="inviteCount"><%= DriverInviteCount %></span>
            被邀请人完成订单：<span id="finishCount"><%= DriverInviteFinishOrderCount %></span>
            奖励合计：<span id="sumAmount"><%= DriverInviteSumAmount %></span></p>
        <table id="list" border="1">
            <tr><th>被邀请人</th><th>手机</th><th>注册时间</th><th>邀请时间</th></tr>
            <% foreach (var item in DriverInviteCorrelationList) { %>
            <tr><td><%: GetUserNameById(item.inviteUserId) %></td><td><%: GetUserTel(item.inviteUserId) %></td><td><%= GetUserCreateTime(item.inviteUserId) %></td><td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td></tr>
            <% } %>
        </table>
        <div id="PageContent1" runat="server"></div>
        <p><a href="endorserdriver_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
