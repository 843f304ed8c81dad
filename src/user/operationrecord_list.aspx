<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.operationrecord_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>操作记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>操作记录</h2>
        <table id="logs" border="1" cellspacing="0" cellpadding="4">
            <tr><th>操作人</th><th>类型</th><th>内容</th><th>IP</th><th>时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr><td><%# Eval("user_name") %></td><td><%# Eval("action_type") %></td><td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("remark"))) %></td>
                        <td><%# Eval("user_ip") %></td><td><%# Eval("add_time") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" Width="40" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
