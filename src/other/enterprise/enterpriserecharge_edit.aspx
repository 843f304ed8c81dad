<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.enterprise.enterpriserecharge_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>企业充值</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>企业充值</h2>
        <p>企业名称：<asp:TextBox ID="txtName" runat="server" ReadOnly="true" /></p>
        <p>当前余额：<asp:TextBox ID="txtBalance" runat="server" ReadOnly="true" /></p>
        <p>充值金额：<asp:TextBox ID="txtRecharge" runat="server" /></p>
        <p>赠送金额：<asp:TextBox ID="txtGive" runat="server" Text="0" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="确认充值" OnClick="btnSubmit_Click" OnClientClick="return confirm('确认充值吗？')" />
            <a href="enterprisemanager_edit.aspx?id=<%: Request.QueryString["id"] %>">余额明细</a></p>
    </form>
</body>
</html>
