<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitiesgifsetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑优惠礼包</title>
    <script src="/admin/js/admin.js"></script>
    <script src="activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑优惠礼包</h2>
        <asp:HiddenField ID="hidAction" runat="server" />
        <asp:HiddenField ID="hidTotalAmount" runat="server" /><asp:HiddenField ID="hidDisAmount" runat="server" />
        <asp:HiddenField ID="hidCarType" runat="server" /><asp:HiddenField ID="hidStatTime" runat="server" /><asp:HiddenField ID="hidEndTime" runat="server" />
        <asp:HiddenField ID="hidDiscount" runat="server" /><asp:HiddenField ID="hidMaxMoney" runat="server" />
        <p>合作平台：<asp:TextBox ID="txtPlatform" runat="server" /></p>
        <p>礼包描述：<asp:TextBox ID="txtDescribe" runat="server" /></p>
        <p>兑换码：<asp:TextBox ID="txtCode" runat="server" /></p>
        <p>有效天数：<asp:TextBox ID="txtTimeoutDay" runat="server" Width="60" /></p>
        <p>礼包类型：<asp:RadioButtonList ID="rbBageTypeSetting" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">满减券</asp:ListItem><asp:ListItem Value="2">打折券</asp:ListItem></asp:RadioButtonList></p>
        <h3>满减券 <button type="button" onclick="addRow('mj')">添加</button></h3>
        <div><template id="mj"><p>满 <input name="Amount" size="6" /> 元 减 <input name="MinAmount" size="6" /> 元 <button type="button" onclick="this.parentNode.remove()">删除</button></p></template></div>
        <h3>打折券 <button type="button" onclick="addRow('dz')">添加</button></h3>
        <div><template id="dz"><p>车型 <select name="carType"><% foreach (var c in carlist) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            开始 <input name="txtStar" type="date" /> 结束 <input name="txtEnd" type="date" /> 折扣 <input name="Rebeat" size="4" /> 折 最高优惠 <input name="MaxMoney" size="6" /> 元 <button type="button" onclick="this.parentNode.remove()">删除</button></p></template></div>
        <script>rows('mj', { Amount: 'hidTotalAmount', MinAmount: 'hidDisAmount' }, 0);
            rows('dz', { carType: 'hidCarType', txtStar: 'hidStatTime', txtEnd: 'hidEndTime', Rebeat: 'hidDiscount', MaxMoney: 'hidMaxMoney' }, 0);</script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnComplete" runat="server" Text="返回列表" OnClientClick="location.href='activitiesgifsetting_list.aspx'; return false;" /></p>
    </form>
</body>
</html>
