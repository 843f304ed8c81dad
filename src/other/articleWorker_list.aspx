<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.articleWorker_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工人招募文案</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工人招募文案</h2>
        <p>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            标题 <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <h3>搬运工</h3>
        <div id="banyungong"><%= banyungong %></div>
        <h3>装卸工</h3>
        <div id="zhuangxiegong"><%= zhuangxiegong %></div>
        <h3>临时工</h3>
        <div id="linshigong"><%= linshigong %></div>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
