<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.discountWelfare_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>福利券</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>福利券</h2>
        <p>
            <a href="discountWelfare_edit.aspx">添加福利券</a>
            <a href="discount_list.aspx">优惠券</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>编号</th><th>说明</th><th>获取方式</th><th>金额</th><th>满额可用</th><th>总数</th><th>已领</th><th>剩余</th><th>每人限领</th><th>有效天数</th><th>城市</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("no") %></td>
                        <td><%# Eval("describe") %></td>
                        <td><%# GetTypeName(Eval("getType").ToString()) %></td>
                        <td><%# Eval("amount") %></td>
                        <td><%# Eval("minAmount") %></td>
                        <td><%# Eval("totalCount") %></td>
                        <td><%# Eval("getCount") %></td>
                        <td><%# Eval("levelCount") %></td>
                        <td><%# Eval("maxGet") %></td>
                        <td><%# Eval("timeOutDay") %></td>
                        <td><%# Eval("areas") %></td>
                        <td><%# GetDiscountStatusName(Eval("enabled")) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="discountWelfare_edit.aspx?id=<%# Eval("id") %>">编辑</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
