<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderQuestion.orderquestion_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单问题处理</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单问题处理</h2>
        <p>订单号：<asp:Label ID="orderNo" runat="server" /></p>
        <p>问题类型：<asp:DropDownList ID="questionType" runat="server" />
            问题状态：<asp:DropDownList ID="questionStatus" runat="server"><asp:ListItem Value="-1">问题状态</asp:ListItem><asp:ListItem Value="0">待解决</asp:ListItem><asp:ListItem Value="1">已解决</asp:ListItem><asp:ListItem Value="2">其他</asp:ListItem></asp:DropDownList></p>
        <p>问题描述：<br /><textarea id="txtQuestionsInstration" runat="server" rows="4" cols="60"></textarea></p>
        <p>处理说明：<br /><textarea id="txtQuestionsSolve" runat="server" rows="4" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /> <a href="orderquestion_list.aspx">返回列表</a></p>
        <h3>处理记录</h3>
        <table id="flow" border="1">
            <tr><th>处理人</th><th>状态</th><th>处理说明</th><th>时间</th></tr>
            <% foreach (var f in QuestionFlow) { %>
            <tr><td><%= HttpUtility.HtmlEncode(f.managerId) %></td><td><%= GetQuestionStatus(f.status) %></td><td><%= f.statusMsg %></td><td><%= f.updateTime.ToString("yyyy-MM-dd HH:mm") %></td></tr>
            <% } %>
        </table>
    </form>
</body>
</html>
