<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carTypePrice_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑用车价格</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑用车价格</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfArea" runat="server" />
        <p>城市：<select id="selCity" onchange="document.getElementById('hfArea').value = this.value;">
            <option value="">请选择城市</option><% foreach (string n in areaList) { %>
            <option<%= n == hfArea.Value ? " selected" : "" %>><%= n %></option><% } %>
        </select></p>
        <p>车型：<select name="selCar"><% foreach (var car in carDataInfo) { %>
            <option value="<%= car.code %>"<%= car.code == model.CarCode ? " selected" : "" %>><%= car.name %></option><% } %>
        </select></p>
        <p>规格：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>日租价：<asp:TextBox ID="txtDayPrice" runat="server" /> 时租价：<asp:TextBox ID="txtHourPrice" runat="server" /> 单价：<asp:TextBox ID="txtPerPrice" runat="server" /></p>
        <p>起步价：<asp:TextBox ID="txtStartPrice" runat="server" /> 起步里程(公里)：<asp:TextBox ID="txtStartKm" runat="server" /> 超里程单价：<asp:TextBox ID="txtOverDistance" runat="server" /></p>
        <p>司机帮忙费：<asp:TextBox ID="txtHelpFee" runat="server" /> 帮忙费2：<asp:TextBox ID="txtHelpFee2" runat="server" /></p>
        <p>司机搬运费：<asp:TextBox ID="txtDriverMove" runat="server" /> 搬运费2：<asp:TextBox ID="txtDriverMove2" runat="server" /></p>
        <p>司机搭把手：<asp:TextBox ID="txtGiveHand" runat="server" /> 搭把手2：<asp:TextBox ID="txtGiveHand2" runat="server" /></p>
        <p>空跑费：<asp:TextBox ID="txtDrirun" runat="server" /></p>
        <p>备注：<asp:TextBox ID="txtSort" runat="server" Width="300" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="carTypePrice_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
