<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.notice_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑公告</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑公告</h2>
        <p>标题：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>类型：<asp:DropDownList ID="ddlDictionaryTypeDesc" runat="server">
            <asp:ListItem Value="1">警示栏</asp:ListItem><asp:ListItem Value="2">动态栏</asp:ListItem><asp:ListItem Value="3">英雄榜</asp:ListItem>
        </asp:DropDownList></p>
        <p>客户端：<asp:DropDownList ID="ddlUsertype" runat="server">
            <asp:ListItem Value="0">请选择</asp:ListItem><asp:ListItem Value="2">司机端</asp:ListItem><asp:ListItem Value="3">工人端</asp:ListItem>
        </asp:DropDownList></p>
        <p>内容：<br /><textarea id="txtContent" runat="server" rows="8" cols="80"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="notice_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
