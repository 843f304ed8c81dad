<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.customerCenter.customerquestionrecord_edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>处理问题反馈</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>处理问题反馈</h2>
        <p>问题：<%= Server.HtmlEncode(new RENVENIX.Content.Service.CustomerCenterQuestionService().GetModel(model?.customerCenterQuestionId ?? Guid.Empty)?.describe) %></p>
        <p>反馈时间：<%= model?.createTime.ToString("yyyy-MM-dd HH:mm") %> 状态：<span id="status"><%= model == null ? "" : GetFeedBackStatusName(model.status.ToString()) %></span>
            处理人：<%= Server.HtmlEncode(model?.operateUser) %> 处理时间：<%= model?.operateTime?.ToString("yyyy-MM-dd HH:mm") %></p>
        <p>处理过程：<br /><textarea id="txtStatusMsg" runat="server" rows="5" cols="60"></textarea></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="提交处理结果" OnClick="btnSubmit_Click" /> <a href="customerquestionrecord_list.aspx">返回列表</a></p>
    </form>
</body>
</html>
