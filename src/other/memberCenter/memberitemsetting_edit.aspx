<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.memberitemsetting_edit" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑会员特权</title>
    <script src="/admin/js/admin.js"></script>
    <script src="pick.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑会员特权</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfArea" runat="server" />
        <asp:HiddenField ID="hfCarId" runat="server" /><asp:HiddenField ID="hfCar" runat="server" />
        <p>特权名称：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>说明：<br /><textarea id="Instration" runat="server" rows="3" cols="60"></textarea></p>
        <p>图片编号：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <%= IconPic %></p>
        <p>金额：<asp:TextBox ID="txtamount" runat="server" /></p>
        <p>状态：<asp:RadioButtonList ID="rbLock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:RadioButtonList></p>
        <p>城市：<span id="areas"></span></p>
        <p>车型：<span id="cars"></span></p>
        <script>
            pick('areas', 'hfArea', <%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList.Select(a => new[] { a.name, a.name })) %>);
            pick('cars', 'hfCar', <%= Newtonsoft.Json.JsonConvert.SerializeObject(carDataInfo.Select(c => new[] { c.name, c.name })) %>);
        </script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="memberitemsetting_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
