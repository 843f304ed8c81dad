<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.membergroupsetting_edit" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑司机会员套餐</title>
    <script src="/admin/js/admin.js"></script>
    <script src="pick.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑司机会员套餐</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfArea" runat="server" />
        <asp:HiddenField ID="hfCarId" runat="server" /><asp:HiddenField ID="hfCar" runat="server" />
        <asp:HiddenField ID="hfItem" runat="server" /><asp:HiddenField ID="hfItemId" runat="server" />
        <p>套餐名称：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>原价：<asp:TextBox ID="txtAmount" runat="server" /> 优惠价：<asp:TextBox ID="txtDiscountAmount" runat="server" /> 服务天数：<asp:TextBox ID="txtServiceDay" runat="server" /></p>
        <p>类型：<select id="selViptype" runat="server"><option value="0">普通</option><option value="1">推荐</option></select>
            订单类型：<select id="selOrdertype" runat="server"><option value="1">搬家</option><option value="2">货运</option></select></p>
        <p>介绍图片：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /></p>
        <p>状态：<asp:RadioButtonList ID="rbLock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:RadioButtonList></p>
        <p>城市：<span id="areas"></span></p>
        <p>车型：<span id="cars"></span></p>
        <p>特权：<span id="items"></span></p>
        <script>
            pick('areas', 'hfArea', <%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList.Select(a => new[] { a.name, a.name })) %>);
            pick('cars', 'hfCar', <%= Newtonsoft.Json.JsonConvert.SerializeObject(carDataInfo.Select(c => new[] { c.name, c.name })) %>);
            pick('items', 'hfItemId', <%= Newtonsoft.Json.JsonConvert.SerializeObject(ItemSettingList.Select(i => new[] { i.id.ToString(), i.name })) %>);
        </script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="membergroupsetting_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
