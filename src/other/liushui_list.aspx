<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.liushui_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>资金流水</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>资金流水</h2>
        <p>
            订单号/姓名：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="ddlType" runat="server">
                <asp:ListItem Value="-1">流水类型</asp:ListItem>
                <asp:ListItem Value="1">线上(收入)</asp:ListItem>
                <asp:ListItem Value="2">线下(收入)</asp:ListItem>
                <asp:ListItem Value="3">提现</asp:ListItem>
                <asp:ListItem Value="4">代言人线上(收入)</asp:ListItem>
                <asp:ListItem Value="5">代言人提现</asp:ListItem>
                <asp:ListItem Value="6">平台奖励司机</asp:ListItem>
                <asp:ListItem Value="7">车贴奖励</asp:ListItem>
                <asp:ListItem Value="8">司机推荐奖励</asp:ListItem>
                <asp:ListItem Value="9">系统扣款</asp:ListItem>
                <asp:ListItem Value="10">用车信息费</asp:ListItem>
                <asp:ListItem Value="11">系统退款</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlOpenCar" runat="server" />
            <asp:CheckBox ID="isCheckArea" runat="server" Text="按城市" />
            <select id="selProvince" runat="server"></select>
            <select id="selCity" runat="server" onchange="document.getElementById('hfCity').value=this.value"></select>
            <asp:HiddenField ID="hfCity" runat="server" Value="0" />
            <asp:HiddenField ID="hfId" runat="server" />
            <asp:TextBox ID="txtOpenCity" runat="server" Visible="false" />
            时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" />
        </p>
        <script>
            (function (sel, hf) {
                sel.add(new Option('城市', '0'));
                <% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>sel.add(new Option('<%= HttpUtility.JavaScriptStringEncode(c.name) %>', '<%= c.id %>'));
                <% } %>sel.value = hf.value;
            })(document.getElementById('selCity'), document.getElementById('hfCity'));
        </script>
        <p>佣金：<span id="totalBrokeage"><%= totalBrokeage %></span> 提现：<span id="totalWithdraw"><%= totalWithdraw %></span>
            收入：<span id="totalAmount"><%= totalAmount %></span> 优惠：<span id="totalDisCountAmount"><%= totalDisCountAmount %></span>
            <asp:Label ID="lbamount" runat="server" /></p>
        <table id="list" border="1">
            <tr><th>时间</th><th>类型</th><th>账户</th><th>城市</th><th>订单号</th><th>金额</th><th>佣金</th><th>优惠</th><th>支付方式</th><th>交易号</th><th>来源</th><th>备注</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td><td><%# GetTypeName(Eval("type").ToString()) %></td>
                        <td><%# GetLinkUrlByType(Eval("userId").ToString(), Eval("type").ToString(), Eval("parentName")) %></td>
                        <td><%# HttpUtility.HtmlEncode(GetFinishedOrderLocationCity(Eval("orderNo"), Eval("userId"))) %></td><td><%# HttpUtility.HtmlEncode(Eval("orderNo")) %></td>
                        <td><%# Eval("amount") %></td><td><%# Eval("brokerage") %></td><td><%# GetAccountDiscount(Eval("orderNo"), Eval("type")) %></td>
                        <td><%# GetFinishedOrderOrderTransType(Eval("orderNo"), Eval("fromUser")) %></td><td><%# HttpUtility.HtmlEncode(GetFinishedOrderOrderTransNo(null, Eval("orderNo"), Eval("type"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("fromUser")) %></td><td><%# HttpUtility.HtmlEncode(Eval("remark")) %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
