<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.pushSettings.pusharea_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>推送地区设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>推送地区设置</h2>
        <p><asp:CheckBox ID="IsOpenFullCity" runat="server" Text="开放全国" /> <asp:Label ID="lblOpenNationalCity" runat="server" /> <asp:Label ID="LblOpenFullCityTips" runat="server" /></p>
        <p>城市：<select id="selCity" runat="server" onchange="pickCity(this.value)"><option value="">请选择城市</option></select>
            <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfCity" runat="server" /></p>
        <script src="../../settings/city_pick.js"></script>
        <script><% var cities = new RENVENIX.Content.Service.CityService(); foreach (var p in cities.GetListByLevel(1)) { %>
            addCity(<%= p.id %>, 1, '<%= p.name %>');<% foreach (var c in cities.GetListByPronce(p.id)) { %>
            addCity(<%= c.id %>, 2, '<%= c.name %>');<% } } %>
            document.getElementById('selCity').value = document.getElementById('hfCity').value;
        </script>
        <p>状态：<asp:RadioButton ID="rbQiyong" runat="server" GroupName="status" Text="启用" Checked="true" /> <asp:RadioButton ID="rbJinyong" runat="server" GroupName="status" Text="禁用" /></p>
        <table id="rules" border="1">
            <tr><th>车型</th><th>推送前校验保证金</th><th>人工费</th><th>超时人工费</th><th>抽成1</th><th>抽成2</th><th>抽成3</th></tr>
            <tr><td>车型编码 1</td>
                <td><asp:RadioButtonList ID="rblCheckBondStatus_1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">校验</asp:ListItem><asp:ListItem Value="0">不校验</asp:ListItem></asp:RadioButtonList></td>
                <td><asp:TextBox ID="txt_manpowerPrice_1" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_manpowerTimeOutPrice_1" runat="server" Width="50" /></td>
                <td><asp:TextBox ID="txt_SysCommissionPrice1_1" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_SysCommissionPrice2_1" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_SysCommissionPrice3_1" runat="server" Width="50" /></td></tr>
            <tr><td>车型编码 2</td>
                <td><asp:RadioButtonList ID="rblCheckBondStatus_2" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">校验</asp:ListItem><asp:ListItem Value="0">不校验</asp:ListItem></asp:RadioButtonList></td>
                <td><asp:TextBox ID="txt_manpowerPrice_2" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_manpowerTimeOutPrice_2" runat="server" Width="50" /></td>
                <td><asp:TextBox ID="txt_SysCommissionPrice1_2" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_SysCommissionPrice2_2" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_SysCommissionPrice3_2" runat="server" Width="50" /></td></tr>
            <tr><td>车型编码 3</td>
                <td><asp:RadioButtonList ID="rblCheckBondStatus_3" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">校验</asp:ListItem><asp:ListItem Value="0">不校验</asp:ListItem></asp:RadioButtonList></td>
                <td><asp:TextBox ID="txt_manpowerPrice_3" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_manpowerTimeOutPrice_3" runat="server" Width="50" /></td>
                <td><asp:TextBox ID="txt_SysCommissionPrice1_3" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_SysCommissionPrice2_3" runat="server" Width="50" /></td><td><asp:TextBox ID="txt_SysCommissionPrice3_3" runat="server" Width="50" /></td></tr>
        </table>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="pusharea_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
