<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitiesgifdetail_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>礼包规则</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>礼包规则</h2>
        <p><a href="activitiesgifsetting_list.aspx">优惠礼包</a></p>
        <h3>满减券</h3>
        <table id="list" border="1">
            <tr><th>满(元)</th><th>减(元)</th><th>更新时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr><td><%# Eval("totalAmount") %></td><td><%# Eval("discountAmount") %></td><td><%# Eval("updateTime") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
        <h3>打折券</h3>
        <table id="list1" border="1">
            <tr><th>车型</th><th>折扣</th><th>最高优惠(元)</th><th>开始日期</th><th>结束日期</th><th>更新时间</th></tr>
            <asp:Repeater ID="rptList1" runat="server">
                <ItemTemplate>
                    <tr><td><%# GetCarNameById(Eval("cartype")) %></td><td><%# Eval("discount") %></td><td><%# Eval("maxDiscountAmount") %></td>
                        <td><%# Eval("startTime", "{0:yyyy-MM-dd}") %></td><td><%# Eval("endTime", "{0:yyyy-MM-dd}") %></td><td><%# Eval("updateTime") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="TextBox1" runat="server" AutoPostBack="true" OnTextChanged="TextBox1_TextChanged" Width="40" /> 条</p>
        <div id="PageContent1" runat="server"></div>
    </form>
</body>
</html>
