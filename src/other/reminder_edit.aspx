<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.reminder_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑温馨提示</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑温馨提示</h2>
        <p>内容：<asp:TextBox ID="txtDescribetion" runat="server" TextMode="MultiLine" /></p>
        <p>时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <input type="checkbox" id="chkOften" runat="server" />常驻提示</p>
        <p>订单类型：<asp:DropDownList ID="ddlOrderTypes" runat="server">
                <asp:ListItem Value="0">全部</asp:ListItem>
                <asp:ListItem Value="1">搬家订单</asp:ListItem>
                <asp:ListItem Value="2">货运订单</asp:ListItem>
                <asp:ListItem Value="3">工人订单</asp:ListItem>
            </asp:DropDownList></p>
        <p>接收端：<asp:CheckBoxList ID="chkRecived" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1">用户端</asp:ListItem>
                <asp:ListItem Value="2">司机端</asp:ListItem>
                <asp:ListItem Value="3">工人端</asp:ListItem>
            </asp:CheckBoxList></p>
        <p id="areas">城市：<% foreach (var a in areaList) { %>
            <label><input type="checkbox" class="area" value="<%= HttpUtility.HtmlAttributeEncode(a.name) %>" data-id="<%= a.cityId %>" onclick="pickAreas()" /><%= HttpUtility.HtmlEncode(a.name) %></label><% } %>
            <asp:HiddenField ID="hfArea" runat="server" /><asp:HiddenField ID="hfId" runat="server" /></p>
        <script>
            // 选中的城市名和编码以逗号结尾的列表存入 hfArea、hfId
            var boxes = document.querySelectorAll('input.area'), hfArea = document.getElementById('hfArea'), hfId = document.getElementById('hfId');
            for (var i = 0; i < boxes.length; i++) { boxes[i].checked = (',' + hfArea.value).indexOf(',' + boxes[i].value + ',') >= 0; }
            function pickAreas() {
                hfArea.value = ''; hfId.value = '';
                for (var i = 0; i < boxes.length; i++) { if (boxes[i].checked) { hfArea.value += boxes[i].value + ','; hfId.value += boxes[i].getAttribute('data-id') + ','; } }
            }
        </script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /> <a href="reminder_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
