<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.cartype_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑车型</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑车型</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>车型名称：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>关联车型：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="../settings/area_pick.js"></script>
        <script>areaPick([<%= string.Join(",", areaList.ConvertAll(n => "'" + n + "'")) %>]);</script>
        <p>载重(吨)：<asp:TextBox ID="txtCapacity" runat="server" /> 说明：<asp:TextBox ID="txtCapatityDesc" runat="server" /></p>
        <p>长(米)：<asp:TextBox ID="txtLength" runat="server" /> 说明：<asp:TextBox ID="txtLengthDesc" runat="server" /></p>
        <p>宽(米)：<asp:TextBox ID="txtWidth" runat="server" /> 体积说明：<asp:TextBox ID="txtSizeDesc" runat="server" /></p>
        <p>高(米)：<asp:TextBox ID="txtHeight" runat="server" /> 说明：<asp:TextBox ID="txtHeightDesc" runat="server" /></p>
        <p>有货图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <%= imgCar %></p>
        <p>无货图片（图片编号或地址）：<asp:TextBox ID="txtPictureId2" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId2')" /> <%= imgCar2 %></p>
        <p>卡片名称：<asp:TextBox ID="txtCardName" runat="server" /> 搬家长度：<asp:TextBox ID="txtMoveHomeLenth" runat="server" /></p>
        <p>服务说明：<br /><textarea id="txtServerInstration" runat="server" rows="4" cols="60"></textarea></p>
        <p>收费标准：<br /><textarea id="txtstandardContent" runat="server" rows="4" cols="60"></textarea></p>
        <p>最少人数：<asp:TextBox ID="txtMinPerson" runat="server" Text="0" /> 最多人数：<asp:TextBox ID="txtMaxPerson" runat="server" Text="0" /> 默认人数：<asp:TextBox ID="txtStandPerson" runat="server" Text="0" /></p>
        <p>推送最小值：<asp:TextBox ID="txtMinValue" runat="server" Text="0" /> 推送最大值：<asp:TextBox ID="txtMaxValue" runat="server" Text="0" /></p>
        <p>排序：<asp:TextBox ID="txtSpecialGroup" runat="server" Text="0" />
            特殊车型组：<asp:DropDownList ID="ddlCarGoup" runat="server"><asp:ListItem Value="">无</asp:ListItem><asp:ListItem Value="1">特殊车型</asp:ListItem></asp:DropDownList>
            显示长度：<asp:DropDownList ID="ddlShowLen" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList>
            需要车牌：<asp:DropDownList ID="ddlNeedCarNo" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></p>
        <p>特殊车型标题：<asp:TextBox ID="txtSpecialTitle" runat="server" /> 说明：<asp:TextBox ID="txtSpecialDesc" runat="server" /></p>
        <p>特殊车型标题2：<asp:TextBox ID="txtSpecialTitle2" runat="server" /> 说明2：<asp:TextBox ID="txtSpecialDesc2" runat="server" /></p>
        <p>车型特征：<asp:CheckBoxList ID="remarksCont" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
        <p>特殊规格：<asp:CheckBoxList ID="specialNorms" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
        <p>服务项：<asp:CheckBoxList ID="serverContent" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="cartype_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
