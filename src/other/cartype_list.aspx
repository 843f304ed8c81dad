<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.cartype_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车型列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车型列表</h2>
        <p><a href="carType_edit.aspx">添加车型</a> <a href="cartypeCapatity_list.aspx">车型容量</a> <a href="carTypePrice_list.aspx">用车价格</a> <a href="carTypeMoveHomePrice_list.aspx">搬家价格</a></p>
        <table id="list" border="1">
            <tr><th>编码</th><th>车型</th><th>载重(吨)</th><th>长×宽×高(米)</th><th>人数</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("code") %></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("capacity") %></td>
                        <td><%# Eval("length") %>×<%# Eval("width") %>×<%# Eval("height") %></td>
                        <td><%# Eval("CanServicesMinPeopleCount") %>-<%# Eval("CanServicesMaxPeopleCount") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></td>
                        <td><%# Eval("insertTime") %></td>
                        <td>
                            <a href="carType_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:act('action=lockcartypedictionary&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a>
                            <a href="javascript:if (confirm('确认删除该车型吗？')) act('action=removecarbyid&id=<%# Eval("id") %>')">删除</a>
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
