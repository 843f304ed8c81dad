<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.area_settings" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>城市车辆设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
        <h2>城市车辆设置</h2>
        <p><asp:CheckBox ID="IsOpenFullCity" runat="server" Text="开放全国" /> <asp:Label ID="lblOpenNationalCity" runat="server" /> <asp:Label ID="LblOpenFullCityTips" runat="server" /></p>
        <p>城市：<select id="selCity" runat="server" onchange="pickCity(this.value)"><option value="">请选择城市</option></select>
            <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfCity" runat="server" /></p>
        <script src="city_pick.js"></script>
        <script><% var cities = new RENVENIX.Content.Service.CityService(); foreach (var p in cities.GetListByLevel(1)) { %>
            addCity(<%= p.id %>, 1, '<%= p.name %>');<% foreach (var c in cities.GetListByPronce(p.id)) { %>
            addCity(<%= c.id %>, 2, '<%= c.name %>');<% } } %>
        </script>
        <p>城市状态：<asp:DropDownList ID="rbRuleSetStatus" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:DropDownList></p>
        <p>自营：<asp:RadioButtonList ID="rbZiying" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></p>
        <p>搬家：<asp:RadioButtonList ID="rbMoveHouse" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></p>
        <p>货运：<asp:RadioButtonList ID="rbFreight" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></p>
        <p>工人：<asp:RadioButtonList ID="rbWorker" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Table ID="tableDivide" runat="server" BorderWidth="1" GridLines="Both">
                    <asp:TableRow><asp:TableCell ColumnSpan="28">车型设置（从车型列表选择车型加入本城市）</asp:TableCell></asp:TableRow>
                    <asp:TableRow><asp:TableHeaderCell>操作/展示端</asp:TableHeaderCell><asp:TableHeaderCell>排序</asp:TableHeaderCell><asp:TableHeaderCell>非会员免费单</asp:TableHeaderCell><asp:TableHeaderCell>自动开放</asp:TableHeaderCell><asp:TableHeaderCell>订单类型</asp:TableHeaderCell><asp:TableHeaderCell>车型</asp:TableHeaderCell><asp:TableHeaderCell>里程费</asp:TableHeaderCell><asp:TableHeaderCell>装卸费</asp:TableHeaderCell><asp:TableHeaderCell>人工费</asp:TableHeaderCell><asp:TableHeaderCell>议价</asp:TableHeaderCell><asp:TableHeaderCell>装卸等待</asp:TableHeaderCell><asp:TableHeaderCell>下班搬运</asp:TableHeaderCell><asp:TableHeaderCell>抽成2</asp:TableHeaderCell><asp:TableHeaderCell>抽成1</asp:TableHeaderCell><asp:TableHeaderCell>抽成3</asp:TableHeaderCell><asp:TableHeaderCell>运费抽成2</asp:TableHeaderCell><asp:TableHeaderCell>运费抽成1</asp:TableHeaderCell><asp:TableHeaderCell>运费抽成3</asp:TableHeaderCell><asp:TableHeaderCell>保证金</asp:TableHeaderCell><asp:TableHeaderCell>协议费</asp:TableHeaderCell><asp:TableHeaderCell>服务费</asp:TableHeaderCell><asp:TableHeaderCell>信息费</asp:TableHeaderCell><asp:TableHeaderCell>推送轮次</asp:TableHeaderCell><asp:TableHeaderCell>每日接单</asp:TableHeaderCell><asp:TableHeaderCell>绿色通道</asp:TableHeaderCell><asp:TableHeaderCell>隐私号码</asp:TableHeaderCell><asp:TableHeaderCell>搬家隐私号码</asp:TableHeaderCell><asp:TableHeaderCell>计价策略</asp:TableHeaderCell></asp:TableRow>
                    <asp:TableRow><asp:TableCell ColumnSpan="28">禁用的车型不再显示；删除即禁用。</asp:TableCell></asp:TableRow>
                    <asp:TableRow><asp:TableCell ColumnSpan="28">抽成按百分比；推送轮次为公里数与间隔秒数。</asp:TableCell></asp:TableRow>
                    <asp:TableRow><asp:TableCell ColumnSpan="28">隐私号码每行一个。</asp:TableCell></asp:TableRow>
                </asp:Table>
                <div id="divDivBT" runat="server"><asp:Button ID="btAddRow" runat="server" Text="添加车型" OnClientClick="location.href='../other/cartype_show.aspx?areaid=' + encodeURIComponent(document.getElementById('hfId').value) + '&city=' + encodeURIComponent(document.getElementById('hfCity').value); return false;" /></div>
            </ContentTemplate>
        </asp:UpdatePanel>
        <h3>置顶分单派发</h3>
        <p>按等级派发：<asp:RadioButtonList ID="pushFirstLeavel" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0" Selected="True">关闭</asp:ListItem></asp:RadioButtonList></p>
            <p>五星：<input type="hidden" id="HidFiveLevel" runat="server" /><asp:DropDownList ID="PushTurn1" runat="server"><asp:ListItem Value="1">第一轮</asp:ListItem><asp:ListItem Value="2">第二轮</asp:ListItem><asp:ListItem Value="3">第三轮</asp:ListItem><asp:ListItem Value="4">第四轮</asp:ListItem></asp:DropDownList></p>
            <p>四星：<input type="hidden" id="HidFourLevel" runat="server" /><asp:DropDownList ID="PushTurn2" runat="server"><asp:ListItem Value="1">第一轮</asp:ListItem><asp:ListItem Value="2">第二轮</asp:ListItem><asp:ListItem Value="3">第三轮</asp:ListItem><asp:ListItem Value="4">第四轮</asp:ListItem></asp:DropDownList></p>
            <p>三星：<input type="hidden" id="HidThreeLevel" runat="server" /><asp:DropDownList ID="PushTurn3" runat="server"><asp:ListItem Value="1">第一轮</asp:ListItem><asp:ListItem Value="2">第二轮</asp:ListItem><asp:ListItem Value="3">第三轮</asp:ListItem><asp:ListItem Value="4">第四轮</asp:ListItem></asp:DropDownList></p>
            <p>二星：<input type="hidden" id="HidTwoLevel" runat="server" /><asp:DropDownList ID="PushTurn4" runat="server"><asp:ListItem Value="1">第一轮</asp:ListItem><asp:ListItem Value="2">第二轮</asp:ListItem><asp:ListItem Value="3">第三轮</asp:ListItem><asp:ListItem Value="4">第四轮</asp:ListItem></asp:DropDownList></p>
            <p>一星：<input type="hidden" id="HidOneLevel" runat="server" /><asp:DropDownList ID="PushTurn5" runat="server"><asp:ListItem Value="1">第一轮</asp:ListItem><asp:ListItem Value="2">第二轮</asp:ListItem><asp:ListItem Value="3">第三轮</asp:ListItem><asp:ListItem Value="4">第四轮</asp:ListItem></asp:DropDownList></p>
        <p>统一城市：<asp:TextBox ID="txtUnifyCity" runat="server" /></p>
        <p>计价规则标题：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>客户端：<asp:CheckBox ID="cbShipper" runat="server" Text="货主" /> <asp:CheckBox ID="cbDriver" runat="server" Text="司机" /></p>
        <p>计价规则内容：<br /><textarea id="txtContent" runat="server" rows="6" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="area_list.aspx">返回列表</a></p>
        <script>/* Mono writes a multi-line TextBox's text after indentation tabs: take them off before they are posted back */
            for (var t of document.querySelectorAll('#tableDivide textarea')) { t.value = t.value.replace(/^\t+/, ''); }</script>
    </form>
</body>
</html>
