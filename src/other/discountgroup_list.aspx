<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.discountgroup_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>组合优惠券</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>组合优惠券</h2>
        <p>
            <a href="discountgroup_edit.aspx?action=add">添加组合优惠券</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>说明</th><th>城市</th><th>图片</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("describe") %></td>
                        <td><%# Eval("areas") %></td>
                        <td><%# GetPictureHtml(Eval("picture")) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="discountgroup_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
