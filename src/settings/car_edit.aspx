<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.car_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑特殊车辆</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑特殊车辆</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>名称：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>电话：<asp:TextBox ID="txtTel" runat="server" /></p>
        <p>图标（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <%= Logo %></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="car_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
