<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.cost_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>车辆费用</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车辆费用</h2>
        <p><a href="driver_list.aspx">车辆档案</a> <a href="invalidcar_list.aspx">无效车辆</a></p>
        <p>录入日期自 <asp:TextBox ID="txtStar" runat="server" Width="100" /> <asp:DropDownList ID="ddlCarType" runat="server" />
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按所在城市" />
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"><option value="">城市</option><option value="101001">北京市</option><option value="110001">南京市</option><option value="110002">苏州市</option><option value="113001">福州市</option><option value="113002">泉州市</option><option value="119001">广州市</option><option value="119002">深圳市</option></select>
            <asp:HiddenField ID="hfCity" runat="server" /><asp:HiddenField ID="hfId" runat="server" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名、电话或车牌" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" /></p>
        <table id="list" border="1">
            <tr><th>司机姓名</th><th>手机号</th><th>车牌号</th><th>车型</th><th>所在城市</th><th>代办服务费</th><th>商业保险费</th><th>交强险费</th><th>交通费(一/二/三/四季)</th><th>折扣</th><th>欠款</th><th>总金额</th><th>录入时间</th></tr>
            <% foreach (var c in carList) { %>
            <tr>
                <td><%= c.driverName %></td>
                <td><%= c.tel %></td>
                <td><%= c.plateNo %></td>
                <td><%= c.typeName %></td>
                <td><%= GetCityNameById(c.city) %></td>
                <td><%= c.servicesAmount %></td>
                <td><%= c.businessInsuranceAmount %></td>
                <td><%= c.compulsoryInsuranceAmount %></td>
                <td><%= c.trafficOneSeasonAmount %>/<%= c.trafficTwoSeasonAmount %>/<%= c.trafficThreeSeasonAmount %>/<%= c.trafficFourSeasonAmount %></td>
                <td><%= c.discountAmunt %></td>
                <td><%= c.arrearageAmount %></td>
                <td><%= c.totalAmount %></td>
                <td><%= c.C_CarInfo_createTime.ToString("yyyy-MM-dd HH:mm") %></td>
            </tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
