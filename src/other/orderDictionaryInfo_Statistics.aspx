<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderDictionaryInfo_Statistics" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>订单统计分析</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单统计分析</h2>
        <p><asp:DropDownList ID="dpTime" runat="server"><asp:ListItem Value="1">按日</asp:ListItem><asp:ListItem Value="2">按月</asp:ListItem><asp:ListItem Value="3">按年</asp:ListItem></asp:DropDownList>
            日期：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <% DateTime s1, e1; if (DateTime.TryParse(txtStar.Text, out s1) && DateTime.TryParse(txtEnd.Text, out e1)) { DateChart(); DayOrderDictionaryChart(); } %>
        <h3>订单数</h3>
        <table id="orders" border="1"></table>
        <h3>取消与评价原因（共 <%= orderAnalysisCountDataCount %> 条）</h3>
        <p>原因：<span id="reasons"></span></p>
        <table id="reasonDays" border="1"></table>
        <script>
            var days = <%= strDate == "" ? "[]" : strDate %>, n = function (a) { return (a || []).map(Number); };
            dayTable("orders", days, [["总数", n(<%= strOnTotalOrderCount == "" ? "[]" : strOnTotalOrderCount %>)], ["进行中", n(<%= strOnWorkOrderCount == "" ? "[]" : strOnWorkOrderCount %>)],
                ["已完成", n(<%= strOnFinishedOrderCount == "" ? "[]" : strOnFinishedOrderCount %>)], ["已取消", n(<%= strOnCancelOrderCount == "" ? "[]" : strOnCancelOrderCount %>)], ["已评价", n(<%= strOnCommentOrderCount == "" ? "[]" : strOnCommentOrderCount %>)]]);
            document.getElementById("reasons").textContent = (<%= orderDictionaryData == "" ? "[]" : orderDictionaryData %>).join("、");
            dayTable("reasonDays", days, [["取消原因", n(<%= orderDictionaryCancelCount == "" ? "[]" : orderDictionaryCancelCount %>)], ["评价原因", n(<%= orderDictionaryCommentCount == "" ? "[]" : orderDictionaryCommentCount %>)]]);
        </script>
    </form>
</body>
</html>
