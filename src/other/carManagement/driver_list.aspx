<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.driver_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车辆档案</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车辆档案</h2>
        <p><a href="add_driver_edit.aspx">添加司机档案</a> <a href="invalidcar_list.aspx">无效车辆</a> <a href="cost_list.aspx">车辆费用</a></p>
        <p>录入日期自 <asp:TextBox ID="txtStar" runat="server" Width="100" /> <asp:DropDownList ID="ddlCarType" runat="server" />
            <asp:CheckBox ID="isCheckBedArea" runat="server" Text="按籍贯" />
            <select id="selCity_2" runat="server" onchange="document.getElementById('hfCity_2').value=this.value"><option value="">城市</option><option value="101001">北京市</option><option value="110001">南京市</option><option value="110002">苏州市</option><option value="113001">福州市</option><option value="113002">泉州市</option><option value="119001">广州市</option><option value="119002">深圳市</option></select>
            <asp:HiddenField ID="hfCity_2" runat="server" />
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按所在城市" />
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"><option value="">城市</option><option value="101001">北京市</option><option value="110001">南京市</option><option value="110002">苏州市</option><option value="113001">福州市</option><option value="113002">泉州市</option><option value="119001">广州市</option><option value="119002">深圳市</option></select>
            <asp:HiddenField ID="hfCity" runat="server" />
            商业险到期至 <asp:TextBox ID="txtShangyeTime" runat="server" Width="100" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名、电话或车牌" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" /></p>
        <table id="list" border="1">
            <tr><th>司机姓名</th><th>手机号</th><th>车型</th><th>籍贯</th><th>车牌号</th><th>品牌型号</th><th>发动机号</th><th>车辆识别代码</th><th>上牌日期</th><th>强险到期</th><th>商险到期</th><th>车评日期</th><th>录入日期</th><th>所在城市</th><th>操作</th></tr>
            <% foreach (var c in carList) { %>
            <tr>
                <td><%= c.driverName %></td>
                <td><%= c.tel %></td>
                <td><%= GetcCarType(c.carType) %></td>
                <td><%= GetCityNameById(c.originCity) %></td>
                <td><%= c.plateNo %></td>
                <td><%= GetCarBrand(c.carBrand) %></td>
                <td><%= c.carEngineNo %></td>
                <td><%= c.carUniqCode %></td>
                <td><%= c.carPlateRegisterDate?.ToString("yyyy-MM-dd") %></td>
                <td><%= c.carQiangZhiXianDate?.ToString("yyyy-MM-dd") %></td>
                <td><%= c.carShangYeXianDate?.ToString("yyyy-MM-dd") %></td>
                <td><%= c.carDengPingDate?.ToString("yyyy-MM-dd") %></td>
                <td><%= c.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= GetCityNameById(c.city) %></td>
                <td><a href="driver_list_show.aspx?id=<%= c.id %>">查看</a> <a href="add_driver_edit.aspx?id=<%= c.id %>&driver=true">编辑</a></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
