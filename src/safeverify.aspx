<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.safeverify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>安全验证</title>
    <script src="js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="div_content" runat="server">
            <p>此操作需要钉钉验证码确认身份。</p>
            <p>验证码：<asp:TextBox ID="txtCode" runat="server" />
                <asp:Button ID="btnSendCode" runat="server" Text="获取验证码" OnClick="btnSendCode_Click" /></p>
            <p><asp:Button ID="btnCheck" runat="server" Text="验证" OnClick="btnCheck_Click" /></p>
        </div>
        <asp:Label ID="labMsg" runat="server" />
    </form>
</body>
</html>
