<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.discount_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑优惠券</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑优惠券</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>说明：<asp:TextBox ID="txtDescribe" runat="server" Width="300" /></p>
        <p>获取方式：<asp:RadioButtonList ID="rbGetType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">广告</asp:ListItem><asp:ListItem Value="2">分享</asp:ListItem><asp:ListItem Value="3">发放</asp:ListItem><asp:ListItem Value="8">购买</asp:ListItem><asp:ListItem Value="9">兑换</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>订单类型：<asp:RadioButtonList ID="rbOrderType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0">通用</asp:ListItem><asp:ListItem Value="1">搬家</asp:ListItem><asp:ListItem Value="2">货运</asp:ListItem><asp:ListItem Value="3">工人</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>每人限领：<asp:TextBox ID="txtMaxGetCount" runat="server" /></p>
        <p>金额：<asp:TextBox ID="txtAmount" runat="server" /></p>
        <p>总数：<asp:TextBox ID="txtCount" runat="server" /></p>
        <p>满额可用：<asp:TextBox ID="txtMinAmount" runat="server" /></p>
        <p>有效天数：<asp:TextBox ID="txtTimeoutDay" runat="server" /></p>
        <p>状态：<asp:RadioButtonList ID="rbStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">禁用</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>城市：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="area_pick.js"></script>
        <script>areaPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList) %>);</script>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <asp:Literal ID="litPicture" runat="server" /></p>
        <p>已加入券包：<asp:Label ID="isGroup" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="discount_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
