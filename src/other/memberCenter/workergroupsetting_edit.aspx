<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.workergroupsetting_edit" %>
<%@ Import Namespace="System.Linq" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑工人会员套餐</title>
    <script src="/admin/js/admin.js"></script>
    <script src="pick.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑工人会员套餐</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfArea" runat="server" />
        <asp:HiddenField ID="hfCarId" runat="server" /><asp:HiddenField ID="hfCar" runat="server" />
        <asp:HiddenField ID="hfItem" runat="server" /><asp:HiddenField ID="hfItemId" runat="server" />
        <asp:HiddenField ID="hidvalue" runat="server" />
        <p>套餐名称：<asp:TextBox ID="txtName" runat="server" /></p>
        <p>原价：<asp:TextBox ID="txtAmount" runat="server" /> 优惠价：<asp:TextBox ID="txtDiscountAmount" runat="server" /> 服务天数：<asp:TextBox ID="txtServiceDay" runat="server" /></p>
        <p>用户组：<asp:RadioButtonList ID="rbUserGroup" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">新用户</asp:ListItem><asp:ListItem Value="2">老用户</asp:ListItem></asp:RadioButtonList></p>
        <p>下单说明：<asp:TextBox ID="tbaddOrderRemark" runat="server" Width="300" /></p>
        <p>套餐详情：<br /><textarea id="detail" rows="4" cols="60" oninput="document.getElementById('hidvalue').value=this.value"></textarea></p>
        <p>状态：<asp:RadioButtonList ID="rbLock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1" Selected="True">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem></asp:RadioButtonList></p>
        <p>城市：<span id="areas"></span></p>
        <p>工种：<span id="cars"></span></p>
        <script>
            document.getElementById('detail').value = document.getElementById('hidvalue').value;
            pick('areas', 'hfArea', <%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList.Select(a => new[] { a.name, a.name })) %>);
            pick('cars', 'hfCar', <%= Newtonsoft.Json.JsonConvert.SerializeObject(carDataInfo.Select(c => new[] { c.name, c.name })) %>);
        </script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="Workergroupsetting_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
