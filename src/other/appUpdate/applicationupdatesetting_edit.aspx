<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.appUpdate.applicationupdatesetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑应用更新</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑应用更新</h2>
        <p><a href="applicationupdatesetting_list.aspx">应用更新</a></p>
        <p>标题：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>副标题：<asp:TextBox ID="txtSubTitle" runat="server" Width="300" /></p>
        <p>目标平台：<asp:TextBox ID="txtTarget" runat="server" /></p>
        <p>版本号：<asp:TextBox ID="txtAppCode" runat="server" /></p>
        <p>强制更新：<asp:RadioButtonList ID="rblIsForce" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0" Selected="True">否</asp:ListItem></asp:RadioButtonList></p>
        <p>计划更新时间：<asp:TextBox ID="txtPreUpdateTime" runat="server" placeholder="2024-01-01 08:00" /></p>
        <p>更新说明：<br /><textarea id="txtDescribe" runat="server" rows="6" cols="60"></textarea></p>
        <p>申请备注：<asp:TextBox ID="txtApplyNote" runat="server" Width="300" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /></p>
        <h3>上传安装包</h3>
        <p><asp:FileUpload ID="FileUpload" runat="server" /> <asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" /></p>
    </form>
</body>
</html>
