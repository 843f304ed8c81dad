<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.displaycarImg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>查看图片</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2 id="imgtitle"><%= imgtitle %></h2>
        <asp:ImageButton ID="btnRotate" runat="server" ImageUrl="/upload/def.jpg" AlternateText="旋转" Width="32" OnClick="controlimgOnclick" />
        <div id="img"><%= imgurl %></div>
    </form>
</body>
</html>
