<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.feedback_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>反馈处理</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>反馈处理</h2>
        <p>反馈人：<%: model.userName %> <%: model.userTel %>（<%= GetFeedUserTypeName(model.userType.ToString()) %>）</p>
        <p>反馈时间：<%= model.createTime %> 状态：<span id="status"><%= GetFeedBackStatusName(model.status.ToString()) %></span></p>
        <p>内容：<%: model.content %></p>
        <p><% foreach (var pic in PictureList) { %><a href="displayImg.aspx?imgurl=<%= HttpUtility.UrlEncode(pic) %>"><%= GetPictureHtml(pic) %></a> <% } %></p>
        <h3>处理过程</h3>
        <table id="list" border="1">
            <tr><th>处理人</th><th>状态</th><th>处理说明</th><th>时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr><td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("managerId"))) %></td><td><%# GetFeedBackStatusName(Eval("status").ToString()) %></td><td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("statusMsg"))) %></td><td><%# Eval("updateTime") %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p><asp:RadioButtonList ID="rbStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">处理中</asp:ListItem><asp:ListItem Value="1">已处理</asp:ListItem>
        </asp:RadioButtonList></p>
        <p><textarea id="txtStatusMsg" runat="server" rows="5" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /> <a href="feedback_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
