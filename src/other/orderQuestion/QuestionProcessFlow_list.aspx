<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderQuestion.QuestionProcessFlow_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>问题处理记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>问题处理记录</h2>
        <% if (QuestionLog != null) { %>
        <p id="question">订单号：<%= HttpUtility.HtmlEncode(QuestionLog.orderNo) %> 问题类型：<%= GetQuestionType(QuestionLog.category.ToString()) %>
            状态：<%= GetQuestionStatus(Convert.ToInt32(QuestionLog.status)) %> 登记时间：<%= QuestionLog.insertTime.ToString("yyyy-MM-dd HH:mm") %></p>
        <p>问题描述：<%= QuestionLog.content %></p>
        <% } %>
        <table id="flow" border="1">
            <tr><th>处理人</th><th>状态</th><th>处理说明</th><th>时间</th></tr>
            <% foreach (var f in QuestionFlow) { %>
            <tr><td><%= HttpUtility.HtmlEncode(f.managerId) %></td><td><%= GetQuestionStatus(f.status) %></td><td><%= HttpUtility.HtmlEncode(f.statusMsg) %></td><td><%= f.updateTime.ToString("yyyy-MM-dd HH:mm") %></td></tr>
            <% } %>
        </table>
        <p><a href="orderquestion_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
