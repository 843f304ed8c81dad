<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.comment_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>处理评价</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>处理评价</h2>
        <p>订单号：<%: model.orderNo %></p>
        <p>评价时间：<%= model.createTime %></p>
        <p>处理人：<%: model.dealUser %> 处理时间：<%= dealTime %></p>
        <p>图片：<%= CommentPic %></p>
        <p>星级：<asp:TextBox ID="txtstar" runat="server" Width="40" /></p>
        <p>评价内容：<br /><textarea id="txtContent" runat="server" rows="5" cols="60"></textarea></p>
        <p>处理说明：<br /><textarea id="txtReason" runat="server" rows="5" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="comment_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
