<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.workertype_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑工种</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑工种</h2>
        <p>工种名称：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <%= imgCar %></p>
        <p>卡片名称：<asp:TextBox ID="txtCardName" runat="server" /></p>
        <p>图片2：<asp:TextBox ID="txtCardName2" runat="server" Width="300" /> 图片3：<asp:TextBox ID="txtCardName3" runat="server" Width="300" /></p>
        <p>备注：<asp:TextBox ID="txtCardName4" runat="server" /></p>
        <p>服务说明：<br /><textarea id="txtServerInstration" runat="server" rows="4" cols="60"></textarea></p>
        <p>收费标准：<br /><textarea id="txtstandardContent" runat="server" rows="4" cols="60"></textarea></p>
        <p>可选服务项：<asp:RadioButtonList ID="rbServerJobPic" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0" Selected="True">否</asp:ListItem></asp:RadioButtonList></p>
        <p>最少人数：<asp:TextBox ID="txtMinPerson" runat="server" Text="0" /> 最多人数：<asp:TextBox ID="txtMaxPerson" runat="server" Text="0" /> 默认人数：<asp:TextBox ID="txtStandPerson" runat="server" Text="0" /></p>
        <p>特征：<asp:CheckBoxList ID="remarksCont" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
        <p>特殊规格：<asp:CheckBoxList ID="specialNorms" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
        <p>服务项：<asp:CheckBoxList ID="serverContent" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="workertype_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
