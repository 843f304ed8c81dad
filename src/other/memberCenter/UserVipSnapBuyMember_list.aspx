<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.UserVipSnapBuyMember_list" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="RENVENIX.Common" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机会费购买记录</title>
    <script src="/admin/js/admin.js"></script>
    <script src="pick.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机会费购买记录</h2>
        <p>
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="cityPick"><option value="">城市</option></select>
            <select id="selProvince" runat="server" visible="false" /><select id="selCity" runat="server" visible="false" />
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            手机号 <asp:TextBox ID="txtKey" runat="server" />
            购买时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:DropDownList ID="ddlOpenCar" runat="server" />
            <asp:DropDownList ID="ddlRecentDay" runat="server"><asp:ListItem Value="">近期单量</asp:ListItem><asp:ListItem Value="7">近7天</asp:ListItem><asp:ListItem Value="15">近15天</asp:ListItem><asp:ListItem Value="30">近30天</asp:ListItem></asp:DropDownList>
            ≥ <asp:TextBox ID="txtNum" runat="server" Width="40" /> 单
            <asp:DropDownList ID="ddlFreeType" runat="server"><asp:ListItem Value="-1">免费/付费</asp:ListItem><asp:ListItem Value="0">免费</asp:ListItem><asp:ListItem Value="1">付费</asp:ListItem></asp:DropDownList>
            <asp:CheckBox ID="cbvip" runat="server" Text="有免费抢单次数" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
        </p>
        <p>会费合计：<span id="totalAmount"><%= totalSumAmount %></span> 实收会费：<span id="totalPaid"><%= totalSumAmountAsSo %></span> 开通会费司机数：<span id="totalCount"><%= totalUserVipCount %></span></p>
        <table id="list" border="1">
            <tr><th>司机</th><th>手机</th><th>城市</th><th>类型</th><th>注册时间</th><th>会费</th><th>天数</th><th>状态</th><th>购买时间</th><th>剩余免费次数</th><th>剩余免费次数2</th><th>完成单</th><th>抢单</th></tr>
            <% foreach (var v in WorkerVIPSetting) { var g = v.userId.ToGuid(); %>
            <tr><td><%: GetDeviceNameByUserid(v.userId) %></td><td><%: GetDeviceTelByUserid(v.userId) %></td><td><%: GetDriverCity(g) %></td><td><%: GetDeviceWorkerTypeByUserid(v.userId) %></td>
                <td><%= GetDeviceTimeByUserid(v.userId) %></td><td><%= v.amount %></td><td><%= v.serviceDays %></td><td><%= v.status == 1 ? "已支付" : "未支付" %></td><td><%= v.createTime %></td>
                <td><%= GetDriverSnapCount(g) %></td><td><%= GetDriverSnapCount2(g) %></td><td><%= GetDriverFinishedCount(v.userId) %></td><td><%= GetDriverSnapCount(v.userId) %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
    <script>cityPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(new RENVENIX.Content.Service.CityService().GetListByLevel(2).Select(c => new object[] { c.id, c.name })) %>);</script>
</body>
</html>
