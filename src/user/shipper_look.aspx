<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.shipper_look" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>货主设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>货主设置：<%= Shipper == null ? "" : Shipper.name + " " + Shipper.tel %></h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>账号状态 <asp:RadioButtonList ID="rbZhuxiao" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">注销</asp:ListItem></asp:RadioButtonList></p>
        <p>新密码 <asp:TextBox ID="txtPwd" runat="server" TextMode="Password" /></p>
        <p>专属司机（手机） <asp:TextBox ID="txtSpecialBusiness" runat="server" /></p>
        <p>专属工人（手机） <asp:TextBox ID="txtSpecialWorker" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <a href="shipper_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
