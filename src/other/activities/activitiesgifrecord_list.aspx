<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitiesgifrecord_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>礼包使用统计</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>礼包使用统计</h2>
        <p><a href="activitiesgifsetting_list.aspx">优惠礼包</a></p>
        <table id="list" border="1">
            <tr><th>合作平台</th><th>礼包描述</th><th>兑换码</th><th>使用次数</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetCollAborateName(Eval("activityCorrelationSettingId")) %></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("code") %></td>
                        <td><%# GetCountById(Eval("id")) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="activitiesgifrecord_edit.aspx?id=<%# Eval("id") %>">使用用户</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
