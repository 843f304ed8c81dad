<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activityexchangerecord_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>兑换码奖品</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>兑换码奖品</h2>
        <p><a href="activityexchangesetting_list.aspx">兑换码</a></p>
        <h3>满减券</h3>
        <table id="list" border="1">
            <tr><th>满(元)</th><th>减(元)</th><th>有效天数</th><th>更新时间</th></tr>
            <asp:Repeater ID="rptList" runat="server"><ItemTemplate>
                <tr><td><%# Eval("totalAmount") %></td><td><%# Eval("discountAmount") %></td><td><%# Eval("intervalDays") %></td><td><%# Eval("updateTime") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <h3>打折券</h3>
        <table id="list1" border="1">
            <tr><th>车型</th><th>折扣</th><th>最高优惠(元)</th><th>开始日期</th><th>结束日期</th><th>有效天数</th></tr>
            <asp:Repeater ID="rptList1" runat="server"><ItemTemplate>
                <tr><td><%# GetCarNameById(Eval("cartype")) %></td><td><%# Eval("discount") %></td><td><%# Eval("maxDiscountAmount") %></td>
                    <td><%# Eval("startTime", "{0:yyyy-MM-dd}") %></td><td><%# Eval("endTime", "{0:yyyy-MM-dd}") %></td><td><%# Eval("intervalDays") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <h3>现金券</h3>
        <table id="list2" border="1">
            <tr><th>金额(元)</th><th>创建时间</th></tr>
            <asp:Repeater ID="rptList2" runat="server"><ItemTemplate>
                <tr><td><%# Eval("amount") %></td><td><%# Eval("createTime") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
        <h3>实物</h3>
        <table id="list3" border="1">
            <tr><th>物品</th><th>份数</th><th>间隔天数</th><th>最多兑换次数</th><th>创建时间</th></tr>
            <asp:Repeater ID="rptList3" runat="server"><ItemTemplate>
                <tr><td><%# Eval("name") %></td><td><%# Eval("count") %></td><td><%# Eval("intervalDays") %></td><td><%# Eval("maxCount") %></td><td><%# Eval("createTime") %></td></tr>
            </ItemTemplate></asp:Repeater>
        </table>
    </form>
</body>
</html>
