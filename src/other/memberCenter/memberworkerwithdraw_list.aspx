<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.memberworkerwithdraw_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工人会员费记录</title>
    <script src="/admin/js/admin.js"></script>
    <script>
        // 退会员费：ajax/admin_ajax.ashx 的 workerviprefund（p 1 微信、2 支付宝原路退回，3 退到工人余额）
        function refund(no, p, amount) {
            var a = prompt('退款金额', amount);
            if (a === null) { return; }
            fetch('/admin/ajax/admin_ajax.ashx?action=workerviprefund&id=' + encodeURIComponent(no) + '&p=' + p + '&amount=' + encodeURIComponent(a), { credentials: 'same-origin' })
                .then(function (r) { return r.json(); }).then(function (j) { alert(j.msg); location.reload(); });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工人会员费记录</h2>
        <p>
            手机号 <asp:TextBox ID="txtKey" runat="server" />
            时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:DropDownList ID="ddlOpenCar" runat="server" /> <asp:DropDownList ID="ddlOpenCity" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
        </p>
        <p>会员费收入：<span id="totalAmount"><%= totalAmount %></span> 已退：<span id="totalRefund"><%= totalRefundAmount %></span> <%: adminName %></p>
        <table id="list" border="1">
            <tr><th>工人</th><th>城市</th><th>金额</th><th>交易单号</th><th>状态</th><th>支付方式</th><th>支付城市</th><th>时间</th><th>操作</th></tr>
            <% foreach (var v in UserVIPAccount) { %>
            <tr><td><%: GetDeviceNameByUserid(v.userId) %></td><td><%: GetDriverCity(RENVENIX.Common.StringExt.ToGuid(v.userId)) %></td><td><%= v.amount %></td><td><%: v.orderTradeNo %></td>
                <td><%= v.status == 2 ? "已退款" : GetStatus(v.status) %></td><td><%= GetPayType(v.payType) %></td><td><%: v.city %></td><td><%= v.createTime %></td>
                <td><% if (v.status == 1) { if (v.payType == 1 || v.payType == 2) { %><a href="javascript:refund('<%: v.orderTradeNo %>', <%= v.payType %>, '<%= v.amount %>')">原路退款</a> <% } %><a href="javascript:refund('<%: v.orderTradeNo %>', 3, '<%= v.amount %>')">退到余额</a><% } %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
