<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carManagement.carmanage_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车辆管理</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车辆管理</h2>
        <ul>
            <li><a href="add_driver_edit.aspx">添加司机档案</a></li>
            <li><a href="driver_list.aspx">车辆档案</a></li>
            <li><a href="invalidcar_list.aspx">无效车辆</a></li>
            <li><a href="cost_list.aspx">车辆费用</a></li>
            <li><a href="PhotoGraph.aspx">拍照上传</a></li>
        </ul>
    </form>
</body>
</html>
