<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.rewardActivities.carveritybond_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机车贴奖励</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机车贴奖励</h2>
        <asp:HiddenField ID="hfCity" runat="server" Value="0" />
        <asp:HiddenField ID="hfId" runat="server" />
        <p><asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selProvince" runat="server" visible="false" />
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"></select>
            月份：<asp:TextBox ID="txtStar" runat="server" Width="80" placeholder="yyyy-MM" />
            手机：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" /></p>
        <script>
            (function (sel, hf) {
                sel.add(new Option('城市', '0'));
                <% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>sel.add(new Option('<%= HttpUtility.JavaScriptStringEncode(c.name) %>', '<%= c.id %>'));
                <% } %>sel.value = hf.value;
            })(document.getElementById('selCity'), document.getElementById('hfCity'));
        </script>
        <table id="list" border="1">
            <tr><th>司机姓名</th><th>电话</th><th>城市</th><th>领取金额</th><th>钱包余额</th><th>申请时间</th><th>处理时间</th><th>操作</th></tr>
            <% foreach (var d in DriverAward) { %>
            <tr><td><%= HttpUtility.HtmlEncode(d.name) %></td><td><%= HttpUtility.HtmlEncode(d.tel) %></td><td><%= HttpUtility.HtmlEncode(d.remark) %></td><td><%= d.awardAmount %></td><td><%= d.totalBalance %></td>
                <td><%= d.createTime.ToString("yyyy-MM-dd HH:mm") %></td><td><%= d.dealTime %></td><td><a href="rewardbonddetail_list.aspx?id=<%= d.userId %>">奖励明细</a></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
