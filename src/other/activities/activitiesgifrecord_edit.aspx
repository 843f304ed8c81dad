<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitiesgifrecord_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>礼包使用用户</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>礼包使用用户</h2>
        <p><a href="activitiesgifrecord_list.aspx">礼包使用统计</a></p>
        <table id="list" border="1">
            <tr><th>用户</th><th>电话</th><th>使用时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr><td><%# HttpUtility.HtmlEncode(GetUserNameById(Eval("userId"))) %></td><td><%# GetUserTelById(Eval("userId")) %></td><td><%# Eval("createTime") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
