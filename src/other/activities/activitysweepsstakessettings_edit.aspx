<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitysweepsstakessettings_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑扫码抽奖</title>
    <script src="/admin/js/admin.js"></script>
    <script src="activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑扫码抽奖</h2>
        <asp:HiddenField ID="hidAction" runat="server" />
        <asp:HiddenField ID="hidTotalAmount" runat="server" /><asp:HiddenField ID="hidDisAmount" runat="server" /><asp:HiddenField ID="hidManCount" runat="server" />
        <asp:HiddenField ID="hidCarType" runat="server" /><asp:HiddenField ID="hidStatTime" runat="server" /><asp:HiddenField ID="hidEndTime" runat="server" />
        <asp:HiddenField ID="hidDiscount" runat="server" /><asp:HiddenField ID="hidCount" runat="server" /><asp:HiddenField ID="hidMaxMoney" runat="server" />
        <asp:HiddenField ID="hidMoney" runat="server" /><asp:HiddenField ID="hidMonCount" runat="server" />
        <asp:HiddenField ID="hidGoods" runat="server" /><asp:HiddenField ID="hidGoodsCount" runat="server" />
        <p>活动编码：<asp:TextBox ID="txtCode" runat="server" /></p>
        <p>间隔天数：<asp:TextBox ID="txtTimeoutDay" runat="server" Width="60" /></p>
        <p>奖品类型：<asp:RadioButtonList ID="rbBageTypeSetting" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">优惠券</asp:ListItem><asp:ListItem Value="2">现金</asp:ListItem><asp:ListItem Value="3">实物</asp:ListItem></asp:RadioButtonList>（每一类都要填；中奖比例 = 份数 / 总份数）</p>
        <h3>满减券 <button type="button" onclick="addRow('mj')">添加</button></h3>
        <div><template id="mj"><p>满 <input name="Amount" size="6" /> 元 减 <input name="MinAmount" size="6" /> 元 份数 <input name="ManCount" size="4" /></p></template></div>
        <h3>打折券 <button type="button" onclick="addRow('dz')">添加</button></h3>
        <div><template id="dz"><p>车型 <select name="carType"><% foreach (var c in carlist) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            开始 <input name="txtStar" type="date" /> 结束 <input name="txtEnd" type="date" /> 折扣 <input name="Rebeat" size="4" /> 折 最高优惠 <input name="MaxMoney" size="6" /> 元 份数 <input name="DisCount" size="4" /></p></template></div>
        <h3>现金 <button type="button" onclick="addRow('xj')">添加</button></h3>
        <div><template id="xj"><p>金额 <input name="crash" size="6" /> 元 份数 <input name="MonCount" size="4" /></p></template></div>
        <h3>实物 <button type="button" onclick="addRow('sw')">添加</button></h3>
        <div><template id="sw"><p>物品 <input name="goodsName" /> 份数 <input name="minCount" size="4" /></p></template></div>
        <script>rows('mj', { Amount: 'hidTotalAmount', MinAmount: 'hidDisAmount', ManCount: 'hidManCount' }, 1);
            rows('dz', { carType: 'hidCarType', txtStar: 'hidStatTime', txtEnd: 'hidEndTime', Rebeat: 'hidDiscount', MaxMoney: 'hidMaxMoney', DisCount: 'hidCount' }, 1);
            rows('xj', { crash: 'hidMoney', MonCount: 'hidMonCount' }, 1);
            rows('sw', { goodsName: 'hidGoods', minCount: 'hidGoodsCount' }, 1);</script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnComplete" runat="server" Text="返回列表" OnClientClick="location.href='activitysweepsstakessettings_list.aspx'; return false;" /></p>
    </form>
</body>
</html>
