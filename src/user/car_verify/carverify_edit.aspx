<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.car_verify.carverify_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑车贴验证设置</title>
    <script src="/admin/js/admin.js"></script>
    <script>
        // The chosen areas and car types go to the hidden fields as comma-joined names.
        function pick() {
            var names = function (cls) { return Array.prototype.map.call(document.querySelectorAll("input." + cls + ":checked"), function (c) { return c.value; }).join(","); };
            document.getElementById("hfArea").value = names("area");
            document.getElementById("hfCar").value = names("car");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h2><%= action == "edit" ? "修改" : "新增" %>车贴验证设置</h2>
        <asp:HiddenField ID="hfId" runat="server" />
        <asp:HiddenField ID="hfArea" runat="server" />
        <asp:HiddenField ID="hfCarId" runat="server" />
        <asp:HiddenField ID="hfCar" runat="server" />
        <asp:HiddenField ID="status" runat="server" />
        <p>运营区域：<% foreach (var a in areaList) { %><label><input type="checkbox" class="area" value="<%= a.name %>" <%= ("," + hfArea.Value).Contains("," + a.name + ",") ? "checked" : "" %> /><%= a.name %></label> <% } %></p>
        <p>车型：<% foreach (var c in carDataInfo) { %><label><input type="checkbox" class="car" value="<%= c.name %>" <%= ("," + hfCar.Value).Contains("," + c.name + ",") ? "checked" : "" %> /><%= c.name %></label> <% } %></p>
        <p>开始日期：<asp:TextBox ID="txtStar" runat="server" /> 结束日期：<asp:TextBox ID="txtEnd" runat="server" /></p>
        <p>样图（图片 id）：<asp:TextBox ID="txtPictureId" runat="server" Width="300" /> <%= EveryMonthPic %></p>
        <p>状态：<asp:RadioButtonList ID="rbLock" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1" Selected="True">启用</asp:ListItem>
            <asp:ListItem Value="0">禁用</asp:ListItem>
        </asp:RadioButtonList></p>
        <p>说明：<textarea id="Instration" runat="server" rows="3" cols="60"></textarea></p>
        <p>系统通知：<textarea id="systemMessage" runat="server" rows="3" cols="60"></textarea></p>
        <p>提醒内容：<textarea id="HuntMessage" runat="server" rows="3" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClientClick="pick();" OnClick="btnSubmit_Click" />
            <a href="carverify_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
