<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.manager.sys_set" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>系统设置</title>
    <script src="../js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>系统设置</h2>
        <p>客服电话：<asp:TextBox ID="txtTel" runat="server" /></p>
        <p>邮箱：<asp:TextBox ID="txtEmail" runat="server" /></p>
        <p>开户银行：<asp:TextBox ID="txtBank" runat="server" /></p>
        <p>开户支行：<asp:TextBox ID="txtBank1" runat="server" /></p>
        <p>银行账号：<asp:TextBox ID="txtBankNo" runat="server" /></p>
        <p>账户名：<asp:TextBox ID="txtAccount" runat="server" /></p>
        <p>提成比例：<asp:TextBox ID="txtPercen" runat="server" /></p>
        <p>开放：<asp:RadioButtonList ID="rbOpen" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">开启</asp:ListItem>
            <asp:ListItem Value="0">关闭</asp:ListItem>
        </asp:RadioButtonList></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
