<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carTypearea_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑车型地区</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑车型地区</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfArea" runat="server" />
        <p>城市：<select id="selArea" onchange="document.getElementById('hfId').value = this.value; document.getElementById('hfArea').value = this.options[this.selectedIndex].text;">
            <option value="">请选择城市</option><% foreach (string n in areaList) { var a = new RENVENIX.Content.Service.AreaService().GetCityIdByName(n); %>
            <option value="<%= a.id %>"<%= a.id.ToString() == hfId.Value ? " selected" : "" %>><%= n %></option><% } %>
        </select></p>
        <p>车型名称：<asp:TextBox ID="txtTitle" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtSort" runat="server" Text="0" /></p>
        <p>载重(吨)：<asp:TextBox ID="txtcapacity" runat="server" /> 长：<asp:TextBox ID="txtLength" runat="server" /> 宽：<asp:TextBox ID="txtWidth" runat="server" /> 高：<asp:TextBox ID="txtHeight" runat="server" /></p>
        <p>图片（图片编号或地址）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <asp:Literal ID="litPicture" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="../settings/carTypearea_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
