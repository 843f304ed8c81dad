<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.reminder_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>温馨提示</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>温馨提示</h2>
        <p><a href="reminder_edit.aspx?action=add">新增提示</a></p>
        <table id="reminders" border="1">
            <tr><th>内容</th><th>开始时间</th><th>结束时间</th><th>订单类型</th><th>接收端</th><th>常驻</th><th>城市</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# HttpUtility.HtmlEncode(Eval("content")) %></td>
                        <td><%# Eval("startTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# Eval("endTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# Eval("orderTypes") %></td>
                        <td><%# Eval("reciveType") %></td>
                        <td><%# (bool)Eval("isThoughtout") ? "是" : "否" %></td>
                        <td><%# HttpUtility.HtmlEncode(GetAreaById(Eval("content"))) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="reminder_edit.aspx?action=edit&id=<%# Eval("id") %>">修改</a>
                            <a href="javascript:;" onclick="if(confirm('确认删除吗？'))act('action=removebyreminder&id=<%# HttpUtility.UrlEncode(Convert.ToString(Eval("content"))) %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页<asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" />条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
