<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.article_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑文章</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑文章</h2>
        <p>标题：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>客户端：<asp:CheckBox ID="cbShipper" runat="server" Text="C端" /> <asp:CheckBox ID="cbDriver" runat="server" Text="司机端" /> <asp:CheckBox ID="cbWorker" runat="server" Text="工人端" /></p>
        <p>位置：<asp:DropDownList ID="ddlDictionaryTypeDesc" runat="server">
            <asp:ListItem Value="1">设置模块</asp:ListItem><asp:ListItem Value="2">单独模块</asp:ListItem><asp:ListItem Value="3">其它模块</asp:ListItem><asp:ListItem Value="5">发票常见问题</asp:ListItem>
        </asp:DropDownList></p>
        <p>内容：<br /><textarea id="txtContent" runat="server" rows="12" cols="80"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="article_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
