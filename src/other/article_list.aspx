<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.article_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>帮助文章</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>帮助文章</h2>
        <p>
            <a href="article_edit.aspx?action=add">添加文章</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            标题 <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>标题</th><th>客户端</th><th>位置</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("title") %></td>
                        <td><%# GetCategoryName(Eval("category")) %></td>
                        <td><%# GetLocationName(Eval("location")) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="article_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a> <a href="article_edit.aspx?action=look&id=<%# Eval("id") %>">查看</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
