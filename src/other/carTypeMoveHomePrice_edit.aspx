<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carTypeMoveHomePrice_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑搬家价格</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑搬家价格</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfArea" runat="server" />
        <p>名称：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>城市（逗号分隔）：<asp:TextBox ID="txtCityArr" runat="server" Width="300" /> 已开通：<%= string.Join(",", areaList) %></p>
        <p>车型：<select name="selCar"><% foreach (var car in carDataInfo) { %>
            <option value="<%= car.code %>"<%= car.code == model.carCode ? " selected" : "" %>><%= car.name %></option><% } %>
        </select></p>
        <p>搬运费：<asp:TextBox ID="txtCarryFee" runat="server" /> 超50米：<asp:TextBox ID="txtOver50" runat="server" /> 超时费：<asp:TextBox ID="txtOverTimeFee" runat="server" /></p>
        <p>司机帮忙费：<asp:TextBox ID="txtHelpFee" runat="server" /> 司机搬运费：<asp:TextBox ID="txtDriverMoveFee" runat="server" /></p>
        <p>楼层费：<asp:TextBox ID="txtFloorPrice" runat="server" /> 空跑费：<asp:TextBox ID="txtDrirun" runat="server" /> 停车费：<asp:TextBox ID="txtStopFee" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtSort" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="carTypeMoveHomePrice_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
