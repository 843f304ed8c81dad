<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.picture_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>图片库</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>图片库</h2>
        <table id="list" border="1">
            <tr><th>编号</th><th>图片</th><th>路径</th><th>添加时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("id") %></td>
                        <td><a href="displayImg.aspx?imgurl=<%# Eval("id") %>"><%# GetPictureHtml(Eval("id")) %></a></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("path"))) %></td>
                        <td><%# Eval("createTime") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
