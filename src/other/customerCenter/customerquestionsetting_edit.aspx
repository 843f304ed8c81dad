<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.customerCenter.customerquestionsetting_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>编辑常见问题</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>编辑常见问题</h2>
        <p>接收端：<asp:RadioButtonList ID="rbReciveType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1">司机端</asp:ListItem><asp:ListItem Value="2">货主端</asp:ListItem><asp:ListItem Value="3">工人端</asp:ListItem>
            </asp:RadioButtonList></p>
        <p>问题类型（司机端、工人端）：<asp:DropDownList ID="ddlStarLevelB" runat="server">
                <asp:ListItem Value="1">奖励相关</asp:ListItem><asp:ListItem Value="2">订单相关</asp:ListItem><asp:ListItem Value="3">软件使用</asp:ListItem><asp:ListItem Value="4">政策规则</asp:ListItem><asp:ListItem Value="5">猜你所问</asp:ListItem>
            </asp:DropDownList>
            （货主端）：<asp:DropDownList ID="ddlStarLevelC" runat="server">
                <asp:ListItem Value="1">支付相关</asp:ListItem><asp:ListItem Value="2">查询相关</asp:ListItem><asp:ListItem Value="3">费用相关</asp:ListItem><asp:ListItem Value="4">发票相关</asp:ListItem><asp:ListItem Value="5">猜你所问</asp:ListItem>
            </asp:DropDownList></p>
        <p>问题：<asp:TextBox ID="txtDescribetion" runat="server" Width="400" /></p>
        <p>答案：<br /><textarea id="txtContent" runat="server" rows="5" cols="60"></textarea></p>
        <p>未解决原因：<asp:HiddenField ID="hidValue" runat="server" />
            <% foreach (var r in CustomerUnsolvedList) { %><label><input type="checkbox" name="chkReason" value="<%= r.id %>"<%= ("," + hidValue.Value + ",").Contains("," + r.id + ",") ? " checked=\"checked\"" : "" %> /><%= Server.HtmlEncode(r.title) %></label> <% } %>
            <a href="customerunsolvedreason_list.aspx">添加原因</a></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交保存" OnClick="btnSubmit_Click" /> <a href="customerquestionsetting_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
