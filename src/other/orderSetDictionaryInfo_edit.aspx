<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderSetDictionaryInfo_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑订单常规项</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑订单常规项</h2>
        <asp:HiddenField ID="hfId" runat="server" /><asp:HiddenField ID="hfValue" runat="server" />
        <p>类型：<asp:DropDownList ID="ddlDictionaryTypeDesc" runat="server">
                <asp:ListItem Value="0">请选择类型</asp:ListItem>
                <asp:ListItem Value="1">取消原因</asp:ListItem>
                <asp:ListItem Value="2">评价项</asp:ListItem>
            </asp:DropDownList>
            订单类型：<asp:DropDownList ID="ddlOrderTypes" runat="server">
                <asp:ListItem Value="0">全部</asp:ListItem>
                <asp:ListItem Value="1">搬家订单</asp:ListItem>
                <asp:ListItem Value="2">货运订单</asp:ListItem>
                <asp:ListItem Value="3">工人订单</asp:ListItem>
            </asp:DropDownList>
            原因类型：<asp:DropDownList ID="ddlReasonType" runat="server">
                <asp:ListItem Value="0">默认</asp:ListItem>
                <asp:ListItem Value="1">客户原因</asp:ListItem>
                <asp:ListItem Value="2">师傅原因</asp:ListItem>
            </asp:DropDownList></p>
        <p>说明：<asp:TextBox ID="txtTitle" runat="server" /> 排序：<asp:TextBox ID="txtSort" runat="server" /> 备注：<asp:TextBox ID="txtRemorks" runat="server" /></p>
        <p>评价星级（评价项）：<asp:DropDownList ID="ddlStarLevel" runat="server">
                <asp:ListItem Value="1">1星</asp:ListItem><asp:ListItem Value="2">2星</asp:ListItem><asp:ListItem Value="3">3星</asp:ListItem>
                <asp:ListItem Value="4">4星</asp:ListItem><asp:ListItem Value="5">5星</asp:ListItem>
            </asp:DropDownList>
            对应比例：<asp:TextBox ID="txtPercentage" runat="server" /></p>
        <p id="areas">城市：<% foreach (var a in areaList) { %>
            <label><input type="checkbox" class="area" value="<%= HttpUtility.HtmlAttributeEncode(a) %>" onclick="pickAreas()" /><%= HttpUtility.HtmlEncode(a) %></label><% } %>
            <asp:HiddenField ID="hfArea" runat="server" /></p>
        <script>
            // 选中的城市名以逗号分隔存入 hfArea
            var boxes = document.querySelectorAll('input.area'), hfArea = document.getElementById('hfArea');
            for (var i = 0; i < boxes.length; i++) { boxes[i].checked = (',' + hfArea.value + ',').indexOf(',' + boxes[i].value + ',') >= 0; }
            function pickAreas() {
                var names = [];
                for (var i = 0; i < boxes.length; i++) { if (boxes[i].checked) { names.push(boxes[i].value); } }
                hfArea.value = names.join(',');
            }
        </script>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /> <a href="orderSetDictionaryInfo_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
