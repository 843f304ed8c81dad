<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.senddiscount" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发放优惠券</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>发放优惠券</h2>
        <p>优惠券 <asp:DropDownList ID="sendDiscountSelect" runat="server" /></p>
        <p>发放原因<br /><textarea id="txtResult" runat="server" rows="4" cols="50"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="提交审核" OnClick="btnTuresh_Click" />
            <asp:Button ID="btnFalseh" runat="server" Text="取消" UseSubmitBehavior="false" OnClientClick="history.back();return false;" />
            <a href="senddiscount_list.aspx">发券审核列表</a></p>
    </form>
</body>
</html>
