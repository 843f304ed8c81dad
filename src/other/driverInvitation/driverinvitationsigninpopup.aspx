<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.driverInvitation.driverinvitationsigninpopup" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>培训签到</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>培训签到</h2>
        <p>签到：<asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="1">已签到</asp:ListItem><asp:ListItem Value="0">未签到</asp:ListItem></asp:DropDownList></p>
        <p>签到时间：<asp:TextBox ID="txtSignInTime" runat="server" /> 签到地点：<asp:DropDownList ID="ddlSignInArea" runat="server"><asp:ListItem Value="0">昌平-回龙观建材市场</asp:ListItem><asp:ListItem Value="1">丰台西城-草桥国际文化中心</asp:ListItem><asp:ListItem Value="2">朝阳-康化桥西北角</asp:ListItem><asp:ListItem Value="3">海淀-海淀百度科技园旁</asp:ListItem><asp:ListItem Value="4">大兴房山-盛坊路2号</asp:ListItem><asp:ListItem Value="5">顺义通州-七棵树桥东</asp:ListItem></asp:DropDownList></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="确定" OnClick="btnTuresh_Click" /> <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="history.back(); return false;" /></p>
    </form>
</body>
</html>
