<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.driverInvitation.driverinvitationdetail_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机邀约详情</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>司机邀约详情</h2>
        <p>姓名：<asp:TextBox ID="txtDriverName" runat="server" ReadOnly="true" /> 身份证号：<asp:TextBox ID="txtDriverIdCard" runat="server" ReadOnly="true" />
            手机：<%= Driver.tel %> 城市：<%= Driver.city %> 车型：<%= GetDriverCarType(Driver.carType) %> 资料审核：<%= GetBaseInfoStatusDesc(Driver.baseInfoStatus) %></p>
        <table border="1">
            <tr><th>驾驶证</th><th>行驶证</th><th>车辆照片</th><th>保险</th><th>身份证</th><th>道路运输证</th><th>车辆45度照</th></tr>
            <tr><td><%= imgJiashi %></td><td><%= imgXingshi %></td><td><%= imgcarNo %></td><td><%= imgBaoxian %></td><td><%= imgIdCard %></td><td><%= imgRoadTransport %></td><td><%= imgDegreeAngle %></td></tr>
        </table>
        <p><a href="driverinvitationpopup.aspx?id=<%= Driver.id %>">邀约</a> <a href="driverinvitationpool_list.aspx">司机邀约池</a></p>
        <table id="list" border="1">
            <tr><th>邀约时间</th><th>结果</th><th>培训时间</th><th>培训地点</th><th>通知内容</th><th>失败原因</th><th>说明</th><th>邀约人</th><th>签到</th><th>签到时间</th></tr>
            <% foreach (var r in inviteList) { %>
            <tr>
                <td><%= r.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= GetDriverInviteStatus(r.status) %></td>
                <td><%= r.trainTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= GetTrainAreaName(r.trainArea) %></td>
                <td><%= Server.HtmlEncode(r.trainTempMessageContent) %></td>
                <td><%= r.status == 1 ? "" : GetErrorMessageType(r.errorType) %></td>
                <td><%= Server.HtmlEncode(r.errorMessage) %></td>
                <td><%= Server.HtmlEncode(r.invateUser) %></td>
                <td><%= GetDrvierSignInStatus(r.id) %></td>
                <td><%= GetDrvierSignInTime(r.id) %></td>
            </tr>
            <% } %>
        </table>
        <div id="pageInvite" runat="server"></div>
    </form>
</body>
</html>
