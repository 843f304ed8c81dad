<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.ad_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑广告</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑广告</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>说明：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>客户端：<asp:DropDownList ID="ddladLocation" runat="server">
            <asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="0">无</asp:ListItem><asp:ListItem Value="1">货主端</asp:ListItem><asp:ListItem Value="2">司机端</asp:ListItem><asp:ListItem Value="3">工人端</asp:ListItem>
        </asp:DropDownList></p>
        <p>业务类型：<asp:DropDownList ID="ddlordertypes" runat="server">
            <asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="0">通用</asp:ListItem><asp:ListItem Value="1">搬家</asp:ListItem><asp:ListItem Value="2">货运</asp:ListItem><asp:ListItem Value="3">工人</asp:ListItem>
        </asp:DropDownList></p>
        <p>排序：<asp:TextBox ID="txtSort" runat="server" Text="0" /></p>
        <p>链接：<asp:TextBox ID="txtLink" runat="server" Width="300" /></p>
        <p>城市：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="/admin/settings/area_pick.js"></script>
        <script>areaPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList) %>);</script>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <asp:Literal ID="litPicture" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="ad_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
