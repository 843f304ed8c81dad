<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.member_list" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机会员列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="pick.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机会员列表</h2>
        <p>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="cityPick"><option value="">城市</option></select>
            <select id="selProvince" runat="server" visible="false" /><select id="selCity" runat="server" visible="false" />
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            手机号 <asp:TextBox ID="txtKey" runat="server" />
            开通时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:DropDownList ID="ddlOpenCar" runat="server" />
            <asp:DropDownList ID="ddlVipType" runat="server"><asp:ListItem Value="-1">会员类型</asp:ListItem><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">推荐</asp:ListItem></asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
        </p>
        <p>会员数：<span id="totalCount"><%= totalUserVipCount %></span> 会员费合计：<span id="totalAmount"><%= totalSumAmount %></span></p>
        <table id="list" border="1">
            <tr><th>司机</th><th>手机</th><th>车牌</th><th>车型</th><th>城市</th><th>注册时间</th><th>会员费</th><th>天数</th><th>开始</th><th>结束</th><th>完成单</th><th>抢单</th></tr>
            <% foreach (var v in UserVIPSetting) { string u = v.userId.ToString(); %>
            <tr><td><%: GetDeviceNameByUserid(u) %></td><td><%: GetDeviceTelByUserid(u) %></td><td><%: GetDevicebrandByUserid(u) %></td><td><%: GetDeviceCarTypeByUserid(u) %></td>
                <td><%: GetDriverCity(v.userId) %></td><td><%= GetDeviceTimeByUserid(u) %></td><td><%= v.amount %></td><td><%= v.serviceDays %></td>
                <td><%= v.startTime %></td><td><%= v.endTime %></td><td><%= GetFinishedCount(u) %></td><td><%= GetSnapCount(u) %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
    <script>cityPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(new RENVENIX.Content.Service.CityService().GetListByLevel(2).Select(c => new object[] { c.id, c.name })) %>);</script>
</body>
</html>
