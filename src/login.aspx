<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>后台管理登录</h1>
        <p>用户名：<asp:TextBox ID="txtUserName" runat="server" /></p>
        <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p>验证码：<asp:TextBox ID="txtCode" runat="server" />
            <asp:Button ID="btnSendCode" runat="server" Text="获取钉钉验证码" OnClick="btnSendCode_Click" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="登录" OnClick="btnSubmit_Click" /></p>
        <div id="msgtip" runat="server"></div>
    </form>
</body>
</html>
