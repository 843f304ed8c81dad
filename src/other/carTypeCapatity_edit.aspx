<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carTypeCapatity_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑车型容量</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑车型容量</h2>
        <asp:HiddenField ID="hfArea" runat="server" />
        <p>车型：<select id="selArea" runat="server"></select></p>
        <p>名称：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>载重：<asp:TextBox ID="txtCapacity" runat="server" /> 长：<asp:TextBox ID="txtLength" runat="server" /> 宽：<asp:TextBox ID="txtWidth" runat="server" /> 高：<asp:TextBox ID="txtHeight" runat="server" /></p>
        <p>状态：<select id="selOrderTypes" runat="server"><option value="0">禁用</option><option value="1">启用</option></select>
            显示长度：<select id="selShowLength" runat="server"><option value="0">否</option><option value="1">是</option></select></p>
        <p>长度说明：<br /><textarea id="txtServerInstration" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="cartypeCapatity_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
