<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.area_Msg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>复制开通城市</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>复制开通城市</h2>
        <p>照本城市的设置开通新城市（已开通的城市不变）。</p>
        <p>城市：<select id="selCity" onchange="document.getElementById('hfCity').value = this.value;">
            <option value="">请选择城市</option><% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>
            <option><%= c.name %></option><% } %>
        </select><asp:HiddenField ID="hfCity" runat="server" /></p>
        <p>或多个城市（逗号分隔）：<asp:TextBox ID="txtAllCityid" runat="server" Width="300" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="开通" OnClick="btnSave_Click" /> <a href="../settings/area_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
