<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activityexchangesetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑兑换码</title>
    <script src="/admin/js/admin.js"></script>
    <script src="activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑兑换码</h2>
        <asp:HiddenField ID="hidAction" runat="server" />
        <asp:HiddenField ID="hidTotalAmount" runat="server" /><asp:HiddenField ID="hidDisAmount" runat="server" />
        <asp:HiddenField ID="hidCarType" runat="server" /><asp:HiddenField ID="hidStatTime" runat="server" /><asp:HiddenField ID="hidEndTime" runat="server" />
        <asp:HiddenField ID="hidDiscount" runat="server" /><asp:HiddenField ID="hidMaxMoney" runat="server" />
        <asp:HiddenField ID="hidMoney" runat="server" /><asp:HiddenField ID="hidGoods" runat="server" /><asp:HiddenField ID="hidGoodsCount" runat="server" />
        <p>兑换码：<asp:TextBox ID="txtCode" runat="server" /></p>
        <p>链接：<asp:TextBox ID="txtLink" runat="server" Width="300" /></p>
        <p>有效天数：<asp:TextBox ID="txtTimeoutDay" runat="server" Width="60" /></p>
        <p>奖品类型：<asp:RadioButtonList ID="rbBageTypeSetting" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">优惠券</asp:ListItem><asp:ListItem Value="2">现金券</asp:ListItem><asp:ListItem Value="3">实物</asp:ListItem></asp:RadioButtonList>（只保存第一行已填的一类）</p>
        <h3>满减券 <button type="button" onclick="addRow('mj')">添加</button></h3>
        <div><template id="mj"><p>满 <input name="Amount" size="6" /> 元 减 <input name="MinAmount" size="6" /> 元</p></template></div>
        <h3>打折券 <button type="button" onclick="addRow('dz')">添加</button></h3>
        <div><template id="dz"><p>车型 <select name="carType"><% foreach (var c in carlist) { %><option value="<%= c.id %>"><%= c.name %></option><% } %></select>
            开始 <input name="txtStar" type="date" /> 结束 <input name="txtEnd" type="date" /> 折扣 <input name="Rebeat" size="4" /> 折 最高优惠 <input name="MaxMoney" size="6" /> 元</p></template></div>
        <h3>现金券 <button type="button" onclick="addRow('xj')">添加</button></h3>
        <div><template id="xj"><p>金额 <input name="crash" size="6" /> 元</p></template></div>
        <h3>实物 <button type="button" onclick="addRow('sw')">添加</button></h3>
        <div><template id="sw"><p>物品 <input name="goodsName" /> 份数 <input name="minCount" size="4" /></p></template></div>
        <p>实物限制：<asp:RadioButtonList ID="rblChoose" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">间隔天数</asp:ListItem><asp:ListItem Value="2">最多兑换次数</asp:ListItem></asp:RadioButtonList>
            间隔天数 <asp:TextBox ID="goodsTimeOut" runat="server" Width="60" /> 最多兑换 <asp:TextBox ID="maxReddemCount" runat="server" Width="60" /> 次</p>
        <script>rows('mj', { Amount: 'hidTotalAmount', MinAmount: 'hidDisAmount' }, 1);
            rows('dz', { carType: 'hidCarType', txtStar: 'hidStatTime', txtEnd: 'hidEndTime', Rebeat: 'hidDiscount', MaxMoney: 'hidMaxMoney' }, 1);
            rows('xj', { crash: 'hidMoney' }, 1);
            rows('sw', { goodsName: 'hidGoods', minCount: 'hidGoodsCount' }, 1);</script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnComplete" runat="server" Text="返回列表" OnClientClick="location.href='activityexchangesetting_list.aspx'; return false;" /></p>
    </form>
</body>
</html>
