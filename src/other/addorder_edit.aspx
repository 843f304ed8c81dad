<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.addorder_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>新增车队订单</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>新增车队订单</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>城市：<select id="selArea" onchange="document.getElementById('hfArea').value=this.value"><option value="">请选择城市</option>
            <% foreach (var a in areaList) { %><option><%= HttpUtility.HtmlEncode(a) %></option><% } %></select>
            <asp:HiddenField ID="hfArea" runat="server" />
            <script>document.getElementById('selArea').value = document.getElementById('hfArea').value;</script></p>
        <p>始发地：<asp:TextBox ID="txtStartAdress" runat="server" /> <a href="orderMap.aspx?addressType=0" target="_blank">地图选点</a>
            <asp:HiddenField ID="txtStartAdressJson" runat="server" /></p>
        <p>经停地：<asp:TextBox ID="txtStopAdress" runat="server" /></p>
        <p>目的地：<asp:TextBox ID="txtEndAdress" runat="server" /> <a href="orderMap.aspx?addressType=1" target="_blank">地图选点</a>
            <asp:HiddenField ID="txtEndAdressJson" runat="server" /></p>
        <p>用车类型：<asp:RadioButtonList ID="rbCarType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1" Selected="True">面包车</asp:ListItem>
                <asp:ListItem Value="2">金杯</asp:ListItem>
                <asp:ListItem Value="3">厢货</asp:ListItem>
            </asp:RadioButtonList></p>
        <p>用车数量：<asp:TextBox ID="txtCarCount" runat="server" Text="1" />
            单价：<asp:TextBox ID="txtOrderAmounts" runat="server" Text="0" />
            <asp:DropDownList ID="ddlAmountDesc" runat="server"><asp:ListItem>元/车</asp:ListItem><asp:ListItem>元/趟</asp:ListItem></asp:DropDownList></p>
        <p>开始时间：<asp:TextBox ID="txtStar" runat="server" /> 标题：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>客户经理手机号：<asp:TextBox ID="txtClientUser" runat="server" AutoPostBack="true" OnTextChanged="txtClientUser_TextChanged" />
            <asp:LinkButton ID="linkButton" runat="server" OnClick="linkButton_Click">检测</asp:LinkButton></p>
        <p>备注：<asp:TextBox ID="txtRemorks" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="确认下单" OnClick="btnSubmit_Click" /> <a href="cargrouporder_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
