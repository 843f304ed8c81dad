<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.usertblOrder_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>招工单</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HiddenField ID="hidValue" runat="server" />
        <h2>招工单 <%= employOrderModel.orderNo %></h2>
        <table id="order" border="1" cellspacing="0" cellpadding="4">
            <tr><th>标题</th><td><%= HttpUtility.HtmlEncode(employOrderModel.title) %></td><th>工种</th><td><%= employOrderModel.workerTypeName %></td></tr>
            <tr><th>城市</th><td><%= employOrderModel.city %></td><th>薪资</th><td><%= employOrderModel.salary %> <%= employOrderModel.unitName %></td></tr>
            <tr><th>发布人</th><td><%= employOrderModel.shipperName %> <%= employOrderModel.shipperTel %></td><th>截止</th><td><%= employOrderModel.endTime %></td></tr>
            <tr><th>地址</th><td><%= employOrderModel.addressTitle %> <%= employOrderModel.detailAddress %></td><th>报名</th><td><%= employOrderModel.applyCount %></td></tr>
        </table>
        <p>有效期 <asp:RadioButtonList ID="rbZhuxiao" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0">随时下架</asp:ListItem><asp:ListItem Value="1">长期有效</asp:ListItem></asp:RadioButtonList></p>
        <p>备注 <asp:TextBox ID="txtSpecialWorker" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
        <h3>报名</h3>
        <div id="PageContent" runat="server">
            <table id="applies" border="1" cellspacing="0" cellpadding="4">
                <tr><th>工人</th><th>手机</th><th>时间</th></tr>
                <% foreach (var a in OrderList) { %>
                <tr><td><%= a.workerName %></td><td><%= a.workerTel %></td><td><%= a.createTime %></td></tr>
                <% } %>
            </table>
        </div>
    </form>
</body>
</html>
