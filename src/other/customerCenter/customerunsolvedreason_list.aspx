<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.customerCenter.customerunsolvedreason_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>未解决原因</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>添加未解决原因</h2>
        <p>原因：<asp:TextBox ID="txtReason" runat="server" Width="300" /> <asp:Button ID="btnSubmit" runat="server" Text="添加" OnClick="btnSubmit_Click" /></p>
        <p><a href="customerquestionsetting_list.aspx">常见问题设置</a> <a href="customerquestionsetting_edit.aspx">添加问题</a></p>
    </form>
</body>
</html>
