<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.driverschoolsetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑司机学堂文章</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑司机学堂文章</h2>
        <p>标题：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>类别：<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="1">平台规则</asp:ListItem><asp:ListItem Value="2">接单技巧</asp:ListItem><asp:ListItem Value="3">课堂培训</asp:ListItem><asp:ListItem Value="4">常见问题</asp:ListItem><asp:ListItem Value="5">注册规则</asp:ListItem><asp:ListItem Value="6">计费规则</asp:ListItem><asp:ListItem Value="7">会员规则</asp:ListItem><asp:ListItem Value="8">订单规则</asp:ListItem><asp:ListItem Value="9">处罚规则</asp:ListItem><asp:ListItem Value="10">服务要求</asp:ListItem></asp:DropDownList></p>
        <p>位置：<asp:DropDownList ID="ddlLocation" runat="server"><asp:ListItem Value="-1">请选择</asp:ListItem><asp:ListItem Value="1">司机端</asp:ListItem><asp:ListItem Value="2">工人端</asp:ListItem></asp:DropDownList></p>
        <p>排序：<asp:TextBox ID="txtSort" runat="server" Text="0" /></p>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <%= pictureDriverSchool %></p>
        <p>链接：<asp:TextBox ID="txtLink" runat="server" Width="300" /></p>
        <p>图文内容：<br /><textarea id="txtContent" runat="server" rows="12" cols="80"></textarea></p>
        <asp:TextBox ID="txtContents" runat="server" Visible="false" />
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click1" /> <a href="driverschoolsetting_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
