<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.displayImg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title><%: imgtitle %></title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2 id="title"><%: imgtitle %></h2>
        <p><asp:ImageButton ID="btnRotate" runat="server" AlternateText="旋转" OnClick="controlimgOnclick" /></p>
        <div id="img"><%= imgurl %></div>
    </form>
</body>
</html>
