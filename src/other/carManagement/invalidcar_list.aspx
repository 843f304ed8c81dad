<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.invalidcar_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>无效车辆</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>无效车辆</h2>
        <p><a href="driver_list.aspx">车辆档案</a> <a href="cost_list.aspx">车辆费用</a></p>
        <p>转出日期自 <asp:TextBox ID="txtStar" runat="server" Width="100" />
            <asp:DropDownList ID="txtBaoType" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">已过户</asp:ListItem><asp:ListItem Value="2">已报废</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlCarType" runat="server" />
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按所在城市" />
            <select onchange="document.getElementById('hfCity').value=this.value"><option value="">城市</option><option value="101001">北京市</option><option value="110001">南京市</option><option value="110002">苏州市</option><option value="113001">福州市</option><option value="113002">泉州市</option><option value="119001">广州市</option><option value="119002">深圳市</option></select>
            <asp:HiddenField ID="hfCity" runat="server" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名、电话或车牌" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" /></p>
        <table id="list" border="1">
            <tr><th>司机姓名</th><th>手机号</th><th>车型</th><th>车牌号</th><th>品牌型号</th><th>所在城市</th><th>失效类型</th><th>备注</th><th>转出时间</th><th>操作</th></tr>
            <% foreach (var c in carList) { %>
            <tr>
                <td><%= c.driverName %></td>
                <td><%= c.tel %></td>
                <td><%= GetcCarType(c.carType) %></td>
                <td><%= c.plateNo %></td>
                <td><%= GetCarBrand(c.carBrand) %></td>
                <td><%= GetCityNameById(c.city) %></td>
                <td><%= GetCarInvalidType(c.status) %></td>
                <td><%= c.remorks %></td>
                <td><%= c.updateTime?.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><a href="driver_list_show.aspx?id=<%= c.id %>">查看</a> <a href="add_driver_edit.aspx?id=<%= c.id %>">转回正常</a></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
