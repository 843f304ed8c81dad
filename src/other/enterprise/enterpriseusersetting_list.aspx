<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.enterprise.enterpriseusersetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加企业员工</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>添加企业员工</h2>
        <p>姓名：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>手机：<asp:TextBox ID="txtTel" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="添加" OnClick="btnSubmit_Click" />
            <a href="enterprisesetting_edit.aspx?id=<%: Request.QueryString["id"] %>">返回企业</a></p>
    </form>
</body>
</html>
