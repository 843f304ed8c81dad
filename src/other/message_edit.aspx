<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.message_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发送系统消息</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>发送系统消息</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="HiddenField1" runat="server" />
        <p>标题：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>内容：<br /><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></p>
        <p>接收方：<asp:CheckBox ID="cbSendC" runat="server" Text="C端" /> <asp:CheckBox ID="cbSendB" runat="server" Text="司机端" /> <asp:CheckBox ID="cbSendW" runat="server" Text="工人端" /></p>
        <p>司机基础信息：<asp:RadioButtonList ID="rblBaseInfoType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="-1" Selected="True">全部</asp:ListItem><asp:ListItem Value="0">未提交</asp:ListItem><asp:ListItem Value="1">审核通过</asp:ListItem><asp:ListItem Value="2">审核不通过</asp:ListItem><asp:ListItem Value="3">待审核</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>发送方式：<asp:CheckBox ID="cbApp" runat="server" Text="APP" Checked="true" /> <asp:CheckBox ID="cbMsg" runat="server" Text="短信" /></p>
        <p>置顶：<asp:RadioButtonList ID="rblTop" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>链接：<asp:TextBox ID="tblink" runat="server" Width="300" /></p>
        <p>面向区域：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="/admin/settings/area_pick.js"></script>
        <script>areaPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList) %>);</script>
        <p><select id="selCity" runat="server" visible="false"></select><asp:HiddenField ID="hfCity" runat="server" /></p>
        <p>车型（不选为全部）：<span id="cars"><% foreach (var c in carDataInfo) { %><label><input type="checkbox" value="<%= c.code %>" data-name="<%: c.name %>" /><%: c.name %></label> <% } %></span>
            <asp:HiddenField ID="hfCarId" runat="server" /><asp:HiddenField ID="hfCar" runat="server" /></p>
        <script>
            // 勾选的车型：hfCarId 记编码，hfCar 记名称（逗号分隔）
            (function () {
                var boxes = [].slice.call(document.querySelectorAll('#cars input')), ids = document.getElementById('hfCarId'), names = document.getElementById('hfCar');
                boxes.forEach(function (c) {
                    c.checked = (',' + ids.value + ',').indexOf(',' + c.value + ',') >= 0;
                    c.onchange = function () {
                        var on = boxes.filter(function (x) { return x.checked; });
                        ids.value = on.map(function (x) { return x.value; }).join(',');
                        names.value = on.map(function (x) { return x.getAttribute('data-name'); }).join(',');
                    };
                });
            })();
        </script>
        <p>发送时间：<asp:RadioButtonList ID="rblSendType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">立即发送</asp:ListItem><asp:ListItem Value="1">定时发送</asp:ListItem>
        </asp:RadioButtonList> <asp:TextBox ID="txtStar" runat="server" Width="150" />（定时发送的时间）</p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="发送" OnClick="btnSubmit_Click" /> <a href="message_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
