<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.driverInvitation.driverinvitationpopup" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机邀约</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机邀约</h2>
        <p>邀约结果：<asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="0">失败</asp:ListItem></asp:DropDownList></p>
        <p>培训时间：<asp:TextBox ID="txtTrainTime" runat="server" placeholder="空为现在" /> 培训地点：<asp:DropDownList ID="ddlTrainArea" runat="server"><asp:ListItem Value="0">昌平-回龙观建材市场</asp:ListItem><asp:ListItem Value="1">丰台西城-草桥国际文化中心</asp:ListItem><asp:ListItem Value="2">朝阳-康化桥西北角</asp:ListItem><asp:ListItem Value="3">海淀-海淀百度科技园旁</asp:ListItem><asp:ListItem Value="4">大兴房山-盛坊路2号</asp:ListItem><asp:ListItem Value="5">顺义通州-七棵树桥东</asp:ListItem></asp:DropDownList></p>
        <p>通知短信：<asp:DropDownList ID="ddlMessageTemp" runat="server"><asp:ListItem Value="0">不发送</asp:ListItem><asp:ListItem Value="1">培训通知</asp:ListItem></asp:DropDownList><br />
            <textarea id="txtMessageContent" runat="server" rows="3" cols="60"></textarea></p>
        <p>失败原因：<asp:DropDownList ID="ddlErrorType" runat="server"><asp:ListItem Value="0">不培训-态度差,直接挂机,只是了解</asp:ListItem><asp:ListItem Value="1">不培训-车型不符</asp:ListItem><asp:ListItem Value="2">考虑中-交保证金,会员费</asp:ListItem><asp:ListItem Value="3">考虑中-没空,有时间再联系</asp:ListItem><asp:ListItem Value="4">其他-联系不上</asp:ListItem><asp:ListItem Value="5">其他-已培训,稍后过来</asp:ListItem><asp:ListItem Value="6">其他-外地司机注册</asp:ListItem><asp:ListItem Value="7">其他</asp:ListItem></asp:DropDownList><br />
            <textarea id="txtFailReason" runat="server" rows="3" cols="60"></textarea></p>
        <p><asp:Button ID="btnTuresh" runat="server" Text="确定" OnClick="btnTuresh_Click" /> <asp:Button ID="btnFalseh" runat="server" Text="取消" OnClientClick="history.back(); return false;" />
            <a href="driverinvitationdetail_list.aspx?id=<%= Server.UrlEncode(Request.QueryString["id"]) %>">邀约记录</a></p>
    </form>
</body>
</html>
