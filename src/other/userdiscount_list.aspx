<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.userdiscount_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>用户优惠券</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>用户优惠券</h2>
        <p>
            <asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="-1">使用情况</asp:ListItem><asp:ListItem Value="0">未使用</asp:ListItem><asp:ListItem Value="1">已使用</asp:ListItem><asp:ListItem Value="10">已过期</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlGet" runat="server"><asp:ListItem Value="-1">获取方式</asp:ListItem><asp:ListItem Value="1">广告</asp:ListItem><asp:ListItem Value="2">分享</asp:ListItem><asp:ListItem Value="3">发放</asp:ListItem><asp:ListItem Value="8">购买</asp:ListItem><asp:ListItem Value="9">兑换</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlCategory" runat="server" />
            手机号 <asp:TextBox ID="txtKey" runat="server" />
            领取时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>用户昵称</th><th>手机号</th><th>城市</th><th>优惠券</th><th>获取方式</th><th>面额</th><th>使用金额下线</th><th>使用情况</th><th>获取时间</th><th>使用时间</th><th>过期时间</th></tr>
            <% foreach (var d in userDiscountList) { %>
            <tr><td><%: d.User?.name %></td><td><%: d.User?.tel %></td><td><%: d.city %></td><td><%: d.Discount?.describe %></td><td><%= GetDiscountGetTypeName(d.getType.ToString()) %></td>
                <td><%= d.amount %></td><td><%= d.Discount?.minAmount %></td><td><%= d.status == 0 ? "未使用" : "已使用" %></td><td><%= d.createTime %></td><td><%= d.useDate %></td><td><%= d.timeOutDate %></td></tr>
            <% } %>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
