<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.addUserService" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>添加业务员</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>添加业务员</h2>
        <p>手机号<br /><textarea id="txtFreezResult" runat="server" rows="1" cols="30"></textarea></p>
        <p>姓名<br /><textarea id="txtName" runat="server" rows="1" cols="30"></textarea></p>
        <p>负责人<br /><textarea id="txtManager" runat="server" rows="1" cols="30"></textarea></p>
        <p>市场区域<br /><textarea id="txtArea" runat="server" rows="1" cols="30"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="添加" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" UseSubmitBehavior="false" OnClientClick="history.back();return false;" />
            <a href="userService_list.aspx">业务员列表</a></p>
    </form>
</body>
</html>
