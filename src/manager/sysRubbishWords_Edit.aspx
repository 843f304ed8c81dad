<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.manager.sysRubbishWords_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>敏感词设置</title>
    <script src="../js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>敏感词</h2>
        <p><asp:TextBox ID="txtTel" runat="server" TextMode="MultiLine" Rows="20" Columns="80" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
