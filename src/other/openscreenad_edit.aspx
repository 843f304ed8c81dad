<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.openscreenad_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑开屏广告</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑开屏广告</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>说明：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>广告类型：<asp:RadioButtonList ID="adType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">0</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>客户端：<asp:DropDownList ID="ddladLocation" runat="server">
            <asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="0">无</asp:ListItem><asp:ListItem Value="1">货主端</asp:ListItem><asp:ListItem Value="2">司机端</asp:ListItem><asp:ListItem Value="3">工人端</asp:ListItem>
        </asp:DropDownList></p>
        <p>城市：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="/admin/settings/area_pick.js"></script>
        <script>areaPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList) %>);</script>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <%= pictureAdSetting %></p>
        <p>有效期：<asp:TextBox ID="txtStar" runat="server" Width="150" /> - <asp:TextBox ID="txtEnd" runat="server" Width="150" /></p>
        <p>展示秒数：<asp:TextBox ID="txtSecond" runat="server" Width="40" Text="3" /></p>
        <p>adCal：<asp:TextBox ID="txtAdCal" runat="server" Width="300" /></p>
        <p>跳转方式：<asp:DropDownList ID="ddlAdlink" runat="server">
            <asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="0">不跳转</asp:ListItem><asp:ListItem Value="1">富文本信息</asp:ListItem><asp:ListItem Value="2">H5页面</asp:ListItem>
        </asp:DropDownList></p>
        <p>H5 链接：<asp:TextBox ID="txtLink" runat="server" Width="300" /></p>
        <p>富文本内容：<br /><textarea id="txtContent" runat="server" rows="8" cols="80"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click1" /> <a href="openscreenad_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
