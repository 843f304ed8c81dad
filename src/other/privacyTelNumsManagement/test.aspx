<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.privacyTelNumsManagement.test" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>test</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
