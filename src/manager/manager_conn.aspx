<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.manager.manager_conn" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>访问地址列表</title>
    <script src="../js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>访问地址</h2>
        <asp:SqlDataSource ID="SqlDataSource1" runat="server" />
        <p><asp:ListBox ID="iplxb" runat="server" SelectionMode="Multiple" Rows="10" Width="300" /></p>
        <p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click" CausesValidation="false">删除选中</asp:LinkButton></p>
        <p>地址：<asp:TextBox ID="iptb" runat="server" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="iptb"
                ValidationExpression="^\d{1,3}(\.\d{1,3}){3}$" ErrorMessage="请输入正确的 IP 地址" EnableClientScript="false" Display="Dynamic" />
            <asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>
