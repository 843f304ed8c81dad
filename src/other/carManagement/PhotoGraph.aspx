<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.PhotoGraph" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>拍照上传</title>
    <script src="/admin/js/admin.js"></script>
    <script src="carfiles.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>拍照上传</h2>
        <input type="hidden" id="ImgPath" runat="server" />
        <p><input type="file" accept="image/*" capture="environment" onchange="upfile(this, 'ImgPath', 'photo')" /></p>
        <p>图片编号：<span id="ImgPathText"></span></p>
        <div id="photo"><%= fileName %></div>
    </form>
</body>
</html>
