<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.official.OfficialEventsSetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑官方活动</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑官方活动</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>说明：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>链接：<asp:TextBox ID="txtLink" runat="server" Width="300" /> 链接2：<asp:TextBox ID="txtInfo" runat="server" Width="300" /></p>
        <p>城市：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="../../settings/area_pick.js"></script>
        <script>areaPick([<%= string.Join(",", areaList.ConvertAll(n => "'" + HttpUtility.JavaScriptStringEncode(n) + "'")) %>]);</script>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <asp:Literal ID="litPicture" runat="server" /></p>
        <p>展示端：<asp:DropDownList ID="ddladLocation" runat="server"><asp:ListItem Value="0">请选择</asp:ListItem><asp:ListItem Value="1">C端</asp:ListItem><asp:ListItem Value="2">司机端</asp:ListItem><asp:ListItem Value="4">工人端</asp:ListItem><asp:ListItem Value="3">全部</asp:ListItem></asp:DropDownList>
            类型：<asp:DropDownList ID="ddType" runat="server"><asp:ListItem Value="0">请选择</asp:ListItem><asp:ListItem Value="1">活动</asp:ListItem><asp:ListItem Value="2">广告</asp:ListItem></asp:DropDownList>
            订单类型：<asp:DropDownList ID="ddOrderType" runat="server"><asp:ListItem Value="0">搬家货运</asp:ListItem><asp:ListItem Value="1">搬家</asp:ListItem><asp:ListItem Value="2">货运</asp:ListItem><asp:ListItem Value="5">特殊车辆</asp:ListItem></asp:DropDownList>
            排序：<asp:TextBox ID="txtSorted" runat="server" Width="50" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="OfficialEventsSetting_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
