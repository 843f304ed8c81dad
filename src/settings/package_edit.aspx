<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.package_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑服务项</title>
    <script src="/admin/js/admin.js"></script>
    <script src="/admin/js/uploadimg.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑服务项</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <p>名称：<asp:TextBox ID="txtTitle" runat="server" Width="300" /></p>
        <p>城市：<span id="areas"></span><asp:HiddenField ID="hfArea" runat="server" /></p>
        <script src="area_pick.js"></script>
        <script>areaPick(<%= Newtonsoft.Json.JsonConvert.SerializeObject(areaList) %>);</script>
        <p>B端说明：<asp:TextBox ID="txtDesc2B" runat="server" Width="300" /></p>
        <p>C端说明：<asp:TextBox ID="txtDesc2C" runat="server" Width="300" /></p>
        <p>价格：<asp:TextBox ID="txtPrice" runat="server" /> 单位：<asp:TextBox ID="txtUnitName" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtSortId" runat="server" /></p>
        <p>控件类型：<select id="controlType" runat="server"><option value="0">文本陈述</option><option value="1">搬运复选框</option><option value="2">货运复选框</option></select><asp:HiddenField ID="hfControlType" runat="server" /></p>
        <p>估价页显示：<select id="orderShow" runat="server"><option value="0">不显示</option><option value="1">显示</option></select><asp:HiddenField ID="hfOrderShow" runat="server" /></p>
        <p>计价方式：<select id="caltype" runat="server"><option value="0">按次</option><option value="1">按数量</option></select><asp:HiddenField ID="hfcaltype" runat="server" /></p>
        <p>适用人群：<asp:DropDownList ID="ddlTarget" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">个人</asp:ListItem><asp:ListItem Value="2">企业</asp:ListItem></asp:DropDownList></p>
        <p>分组名称：<asp:TextBox ID="txtGroupName" runat="server" /> 分组名称2：<asp:TextBox ID="txtGroupName2" runat="server" /></p>
        <p>分组说明：<asp:TextBox ID="txtGroupNameDesc" runat="server" /></p>
        <p>分组说明1：<asp:TextBox ID="txtGroupDesc1" runat="server" /> 分组说明2：<asp:TextBox ID="txtGroupDesc2" runat="server" /></p>
        <p>分组图片1：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId')" /> <%= imgCar %></p>
        <p>分组图片2：<asp:TextBox ID="txtPictureId2" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId2')" /> <%= imgCar2 %></p>
        <p>服务项图片：<asp:TextBox ID="txtPictureId3" runat="server" Width="300" /> <input type="file" onchange="upimg(this, 'txtPictureId3')" /> <%= imgCar3 %></p>
        <script>
            ['controlType', 'orderShow', 'caltype'].forEach(function (id) {
                var v = document.getElementById('hf' + (id == 'caltype' ? 'caltype' : id.charAt(0).toUpperCase() + id.slice(1))).value;
                if (v) { document.getElementById(id).value = v; }
            });
        </script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="package_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
