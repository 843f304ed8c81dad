<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activityshare_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>活动分享</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>活动分享</h2>
        <p>关键词(姓名/电话)：<asp:TextBox ID="txtKey" runat="server" />
            发起时间：<asp:TextBox ID="txtStar" runat="server" Width="90" placeholder="2024-01-01" /> 至 <asp:TextBox ID="txtEnd" runat="server" Width="90" /></p>
        <p><asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selProvince" runat="server"><option value="">选择省份</option></select>
            <select id="selCity" runat="server"><option value="">选择城市</option></select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" /></p>
        <script>/* 省、市从 City 取；选中的城市编号写进 hfCity（列表按它筛选），两个下拉框不随表单提交 */
            (function () {
                var cities = [<% foreach (var p in new RENVENIX.Content.Service.CityService().GetListByLevel(1)) { %>[<%= p.id %>, '<%= p.name %>', 0],<% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByPronce(p.id)) { %>[<%= c.id %>, '<%= c.name %>', <%= p.id %>],<% } } %>];
                var sp = document.getElementById('selProvince'), sc = document.getElementById('selCity'), hf = document.getElementById('hfCity');
                var cur = cities.filter(function (c) { return String(c[0]) === hf.value; })[0];
                sp.removeAttribute('name'); sc.removeAttribute('name');
                cities.forEach(function (c) { if (!c[2]) { sp.add(new Option(c[1], c[0], false, cur && c[0] === cur[2])); } });
                function fill() {
                    sc.length = 1;
                    cities.forEach(function (c) { if (c[2] && String(c[2]) === sp.value) { sc.add(new Option(c[1], c[0], false, String(c[0]) === hf.value)); } });
                }
                sp.onchange = function () { hf.value = ''; fill(); };
                sc.onchange = function () { hf.value = sc.value; };
                fill();
            })();</script>
        <table id="list" border="1">
            <tr><th>发起人</th><th>电话</th><th>省份</th><th>城市</th><th>邀请人数</th><th>发起时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("tel") %></td>
                        <td><%# GetPorviceNameById(Convert.ToString(Eval("province"))) %></td>
                        <td><%# Eval("areas") %></td>
                        <td><%# GetActivityShareCount(Eval("userId")) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="activityshare_edit.aspx?id=<%# Eval("userId") %>">详情</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
