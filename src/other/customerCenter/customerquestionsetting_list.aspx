<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.customerCenter.customerquestionsetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>常见问题设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>常见问题设置</h2>
        <p><a href="customerquestionsetting_edit.aspx">添加问题</a> <a href="customerunsolvedreason_list.aspx">添加未解决原因</a> <a href="customerquestionrecord_list.aspx">问题反馈</a></p>
        <table id="list" border="1">
            <tr><th>接收端</th><th>问题类型</th><th>问题</th><th>答案</th><th>待处理反馈</th><th>已处理反馈</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("reciveType").ToString() == "1" ? "司机端" : Eval("reciveType").ToString() == "3" ? "工人端" : "货主端" %></td>
                        <td><%# GetQuestionTypeName(Eval("questionType"), Eval("reciveType")) %></td>
                        <td><%# Eval("describe") %></td>
                        <td><%# Eval("answer") %></td>
                        <td><%# GetCountByStatus(Eval("id"), 0) %></td>
                        <td><%# GetCountByStatus(Eval("id"), 1) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="customerquestionsetting_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:if (confirm('确认删除该问题吗？')) act('action=removecustomerquestion&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
