<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.UserWorkerJob" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>工人技能认证</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工人技能认证</h2>
        <p>
            姓名/手机 <asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="ddlWorkertype" runat="server" />
            <asp:DropDownList ID="ddlstatus" runat="server">
                <asp:ListItem Value="-1">认证状态</asp:ListItem>
                <asp:ListItem Value="0">待认证</asp:ListItem>
                <asp:ListItem Value="1">认证成功</asp:ListItem>
                <asp:ListItem Value="2">认证失败</asp:ListItem>
                <asp:ListItem Value="3">审核中</asp:ListItem>
            </asp:DropDownList>
            提交时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机</th><th>工种</th><th>图片</th><th>状态</th><th>说明</th><th>提交时间</th><th>更新时间</th><th>操作</th></tr>
            <% foreach (var j in workerList) { %>
            <tr><td><%: j.name %></td><td><%: j.tel %></td><td><%: GetWorkerNameById(j.workerTypeId) %></td><td><%= GetPictureHtml(j.picture) %></td>
                <td><%= GetWorkerStatusName(j.status) %></td><td><%: j.statusMsg %></td><td><%= j.createTime %></td><td><%= j.updateTime %></td>
                <td><a href="worker_edit.aspx?id=<%= j.userid %>">查看工人</a>
                    <a href="javascript:act('action=audit&id=<%= j.id %>&status=1')">认证通过</a> <a href="javascript:act('action=audit&id=<%= j.id %>&status=2')">认证失败</a></td></tr>
            <% } %>
        </table>
        <p>
            每页 <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='UserWorkerJob.aspx?pageSize='+this.value">
                <asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem>
                <asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="100">100</asp:ListItem>
            </asp:DropDownList> 条
            <div id="PageContent" runat="server"></div>
        </p>
    </form>
</body>
</html>
