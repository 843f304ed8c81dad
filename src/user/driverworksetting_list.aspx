<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.driverworksetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机出车设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机出车设置</h2>
        <table id="list" border="1">
            <tr><th>司机</th><th>电话</th><th>开始时间</th><th>结束时间</th><th>状态</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr><td><%# HttpUtility.HtmlEncode(GetUserName(Eval("userId").ToString())) %></td><td><%# GetBusinessTel(Eval("userId")) %></td><td><%# Eval("startTime") %></td><td><%# Eval("endTime") %></td><td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "停用" %></td><td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="javascript:if(confirm('确认删除吗？'))act('action=removeworkbyid&id=<%# Eval("id") %>')">删除</a></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
