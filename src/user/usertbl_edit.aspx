<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.usertbl_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>招聘用户</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>招聘用户：<%= Shipper == null ? "" : Shipper.name + " " + Shipper.tel %></h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>状态 <asp:RadioButtonList ID="rbZhuxiao" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0">正常</asp:ListItem><asp:ListItem Value="1">锁定</asp:ListItem></asp:RadioButtonList></p>
        <p>公司编号 <asp:TextBox ID="txtPwd" runat="server" /></p>
        <p>公司名称 <asp:TextBox ID="txtSpecialBusiness" runat="server" /></p>
        <p>服务内容 <asp:TextBox ID="txtSpecialWorker" runat="server" TextMode="MultiLine" /></p>
        <p>身份证 <%= imgIdCard %></p>
        <p>营业执照 <%= imgCompanyCard %></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
