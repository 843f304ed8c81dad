<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.area_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑城市</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑城市</h2>
        <p><asp:CheckBox ID="IsOpenFullCity" runat="server" Text="开放全国" /> <asp:Label ID="lblOpenNationalCity" runat="server" /> <asp:Label ID="LblOpenFullCityTips" runat="server" /></p>
        <p>城市：<select id="selCity" runat="server" onchange="pickCity(this.value)"><option value="">请选择城市</option></select>
            <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfCity" runat="server" /></p>
        <script src="city_pick.js"></script>
        <script><% var cities = new RENVENIX.Content.Service.CityService(); foreach (var p in cities.GetListByLevel(1)) { %>
            addCity(<%= p.id %>, 1, '<%= p.name %>');<% foreach (var c in cities.GetListByPronce(p.id)) { %>
            addCity(<%= c.id %>, 2, '<%= c.name %>');<% } } %>
        </script>
        <table id="prices" border="1">
            <tr><th>车型</th><th>面包车</th><th>金杯</th><th>厢货</th><th>SUV</th></tr>
            <tr><td>起步价(元)</td><td><asp:TextBox ID="txt_startMileagePrice_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_startMileagePrice_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_startMileagePrice_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_startMileagePrice_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>起步里程(公里)</td><td><asp:TextBox ID="txt_startMileage_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_startMileage_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_startMileage_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_startMileage_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>超里程(元/公里)</td><td><asp:TextBox ID="txt_overStartMileagePrice_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_overStartMileagePrice_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_overStartMileagePrice_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_overStartMileagePrice_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>搬运费(元/60分钟)</td><td><asp:TextBox ID="txt_manpowerPrice_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_manpowerPrice_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_manpowerPrice_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_manpowerPrice_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>搬运超时(元/20分钟)</td><td><asp:TextBox ID="txt_manpowerTimeOutPrice_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_manpowerTimeOutPrice_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_manpowerTimeOutPrice_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_manpowerTimeOutPrice_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>免费装卸(分钟)</td><td><asp:TextBox ID="txt_loadUnloadFreeTime_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_loadUnloadFreeTime_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_loadUnloadFreeTime_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_loadUnloadFreeTime_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>装卸超时(元/10分钟)</td><td><asp:TextBox ID="txt_loadUnloadTimeOutPrice_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_loadUnloadTimeOutPrice_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_loadUnloadTimeOutPrice_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_loadUnloadTimeOutPrice_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>下班搬运开始</td><td><asp:TextBox ID="txt_outWorkStartTime_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkStartTime_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkStartTime_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkStartTime_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>下班搬运结束</td><td><asp:TextBox ID="txt_outWorkEndTime_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkEndTime_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkEndTime_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkEndTime_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>下班搬运总价</td><td><asp:TextBox ID="txt_outWorkPrice_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkPrice_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkPrice_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkPrice_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>下班搬运(元/10分钟)</td><td><asp:TextBox ID="txt_outWorkPriceByMin_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkPriceByMin_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkPriceByMin_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_outWorkPriceByMin_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>抽成1(%)</td><td><asp:TextBox ID="txt_SysCommissionPrice1_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice1_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice1_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice1_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>抽成2(%)</td><td><asp:TextBox ID="txt_SysCommissionPrice2_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice2_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice2_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice2_4" runat="server" Text="0" Width="60" /></td></tr>
            <tr><td>抽成3(%)</td><td><asp:TextBox ID="txt_SysCommissionPrice3_1" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice3_2" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice3_3" runat="server" Text="0" Width="60" /></td><td><asp:TextBox ID="txt_SysCommissionPrice3_4" runat="server" Text="0" Width="60" /></td></tr>
        </table>
        <p>状态：<asp:RadioButton ID="rbQiyong" runat="server" GroupName="status" Text="启用" Checked="true" /> <asp:RadioButton ID="rbJinyong" runat="server" GroupName="status" Text="禁用" /></p>
        <p>统一城市：<asp:TextBox ID="txtUnifyCity" runat="server" /></p>
        <p>计价规则标题：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>客户端：<asp:CheckBox ID="cbShipper" runat="server" Text="货主" /> <asp:CheckBox ID="cbDriver" runat="server" Text="司机" /></p>
        <p>计价规则内容：<br /><textarea id="txtContent" runat="server" rows="6" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="area_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
