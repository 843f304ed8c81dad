<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.wxmsg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>微信消息</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/qusay/qusay.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>微信消息</h2>
        <table id="rows" border="1"></table>
        <p><span id="rowsCount"></span> <input type="button" value="上一页" onclick="load(page - 1)" /> <input type="button" value="下一页" onclick="load(page + 1)" /></p>
        <script>
            function load(p) {
                page = Math.max(p, 1);
                ajaxGet("/admin/ajax/wxmsg.ashx?action=list&limit=20&page=" + page, function (res) {
                    showRows("rows", res, [["FromUserName", "用户"], ["Message", "消息"], ["Reply", "回复"], ["CreateTime", "时间"]]);
                });
            }
            load(1);
        </script>
    </form>
</body>
</html>
