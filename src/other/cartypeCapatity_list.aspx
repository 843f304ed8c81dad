<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.cartypeCapatity_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车型容量</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车型容量</h2>
        <p><a href="carTypeCapatity_edit.aspx">添加容量</a> <a href="cartype_list.aspx">车型列表</a></p>
        <table id="list" border="1">
            <tr><th>名称</th><th>车型编码</th><th>载重</th><th>长</th><th>宽</th><th>高</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("code") %></td>
                        <td><%# Eval("capacity") %></td>
                        <td><%# Eval("length") %></td>
                        <td><%# Eval("size") %></td>
                        <td><%# Eval("height") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></td>
                        <td><%# Eval("insertTime") %></td>
                        <td><a href="carTypeCapatity_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
