<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.shipperChargePayList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>货主余额支付记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>货主余额支付记录</h2>
        <p>
            订单号/交易号/货主手机号：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="ddlType" runat="server">
                <asp:ListItem Value="-1">支付方式</asp:ListItem>
                <asp:ListItem Value="1">微信</asp:ListItem>
                <asp:ListItem Value="2">支付宝</asp:ListItem>
                <asp:ListItem Value="3">余额</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlOpenCar" runat="server" />
            城市：<asp:TextBox ID="txtOpenCity" runat="server" />
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <p>充值合计：<span id="totalAmount"><%= totalAmount %></span> 赠送合计：<span id="totalDisCountAmount"><%= totalDisCountAmount %></span> 余额支付合计：<span id="totalWithdraw"><%= totalWithdraw %></span></p>
        <table id="list" border="1">
            <tr><th>货主</th><th>支付方式</th><th>订单号</th><th>金额</th><th>赠送</th><th>优惠</th><th>城市</th><th>交易号</th><th>时间</th><th>订单支付方式</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetLinkUrlByType(Eval("userId").ToString()) %></td><td><%# GetTypeName(Eval("type").ToString()) %></td><td><%# HttpUtility.HtmlEncode(Eval("orderNo")) %></td>
                        <td><%# Eval("amount") %></td><td><%# Eval("giveAmount") %></td><td><%# GetAccountDiscount(Eval("orderNo"), Eval("type")) %></td>
                        <td><%# HttpUtility.HtmlEncode(GetFinishedOrderLocationCity(Eval("orderNo"), Eval("userId"))) %></td><td><%# HttpUtility.HtmlEncode(GetFinishedOrderOrderTransNo(Eval("outTransNo"), Eval("orderNo"), Eval("type"))) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# GetFinishedOrderOrderTransType(Eval("orderNo")) %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
