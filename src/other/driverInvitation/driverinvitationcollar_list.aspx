<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.driverInvitation.driverinvitationcollar_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>我领取的司机</title>
    <script src="/admin/js/admin.js"></script>
</head>
<script runat="server">
    // 邀约人：后台管理员（值为管理员 id，代码按 id 取其姓名）
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        foreach (var m in new RENVENIX.Content.Service.ServiceBase<RENVENIX.Content.Model.Manager>().GetList())
        {
            ddlInviteUser.Items.Add(new ListItem(m.real_name, m.id.ToString()));
        }
    }
</script>
<body>
    <form id="form1" runat="server">
        <h2>我领取的司机</h2>
        <p><a href="driverinvitationpool_list.aspx">司机邀约池</a> <a href="driverinvitationcollar_list.aspx">我领取的司机</a> <a href="driverinvitationsignin_list.aspx">培训签到</a></p>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p><asp:DropDownList ID="ddlBaseInfoStatus" runat="server"><asp:ListItem Value="-1">资料审核</asp:ListItem><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核失败</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlCarType" runat="server" />
            <asp:DropDownList ID="ddlInviteStatus" runat="server"><asp:ListItem Value="-1">邀约状态</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="0">失败</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlErrorType" runat="server"><asp:ListItem Value="-1">失败原因</asp:ListItem><asp:ListItem Value="0">不培训-态度差,直接挂机,只是了解</asp:ListItem><asp:ListItem Value="1">不培训-车型不符</asp:ListItem><asp:ListItem Value="2">考虑中-交保证金,会员费</asp:ListItem><asp:ListItem Value="3">考虑中-没空,有时间再联系</asp:ListItem><asp:ListItem Value="4">其他-联系不上</asp:ListItem><asp:ListItem Value="5">其他-已培训,稍后过来</asp:ListItem><asp:ListItem Value="6">其他-外地司机注册</asp:ListItem><asp:ListItem Value="7">其他</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlInviteUser" runat="server" EnableViewState="false"><asp:ListItem Value="-1">邀约人</asp:ListItem></asp:DropDownList></p>
        <p><asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"><option value="">城市</option><option value="101001">北京市</option><option value="110001">南京市</option><option value="110002">苏州市</option><option value="113001">福州市</option><option value="113002">泉州市</option><option value="119001">广州市</option><option value="119002">深圳市</option></select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            <asp:DropDownList ID="ddLastUpdateType" runat="server"><asp:ListItem Value="-1">时间类型</asp:ListItem><asp:ListItem Value="0">认证时间</asp:ListItem><asp:ListItem Value="1">资料更新（培训）时间</asp:ListItem><asp:ListItem Value="2">邀约时间</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名或手机" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" /></p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机</th><th>城市</th><th>车型</th><th>资料审核</th><th>最近邀约</th><th>失败原因</th><th>邀约人</th><th>邀约时间</th><th>操作</th></tr>
            <% foreach (var d in driverList) { %>
            <tr>
                <td><%= d.name %></td>
                <td><%= d.tel %></td>
                <td><%= d.city %></td>
                <td><%= GetDriverCarType(d.carType) %></td>
                <td><%= GetBaseInfoStatus(d.baseInfoStatus) %></td>
                <td><%= GetDriverLastInviteStatus(d.id) %></td>
                <td><%= Server.HtmlEncode(GetDriverLastInviteMessage(d.id)) %></td>
                <td><%= Server.HtmlEncode(GetDriverLastInviteUser(d.id)) %></td>
                <td><%= GetDriverLastInviteTime(d.id) %></td>
                <td><% if (GetDriverInviteStatus(d.id)) { %><a href="driverinvitationpopup.aspx?id=<%= d.id %>">邀约</a><% } else { %>已邀约<% } %>
                    <a href="javascript:act('action=discollaruse&id=<%= d.id %>')">放弃</a> <a href="driverinvitationdetail_list.aspx?id=<%= d.id %>">详情</a></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
