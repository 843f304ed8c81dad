<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.customerCenter.customerquestionrecord_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>问题反馈</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>问题反馈</h2>
        <p><asp:DropDownList ID="ddlDeal" runat="server"><asp:ListItem Value="-1">处理状态</asp:ListItem><asp:ListItem Value="0">待处理</asp:ListItem><asp:ListItem Value="1">已处理</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1">身份</asp:ListItem><asp:ListItem Value="1">司机端</asp:ListItem><asp:ListItem Value="2">C端</asp:ListItem><asp:ListItem Value="3">工人端</asp:ListItem></asp:DropDownList>
            反馈时间 <asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:DropDownList ID="ddlcoloum" runat="server" /> <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" /></p>
        <table id="list" border="1">
            <tr><th>提问者</th><th>手机号</th><th>身份</th><th>问题</th><th>反馈时间</th><th>状态</th><th>处理人</th><th>处理时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetLinkUrlByFeedType(Eval("userId"), Eval("reciveType")) %></td>
                        <td><%# GetAskUserTel(Eval("userId"), Eval("reciveType").ToString()) %></td>
                        <td><%# GetUserTypeNameByRecive(Eval("reciveType").ToString()) %></td>
                        <td><%# Server.HtmlEncode(new RENVENIX.Content.Service.CustomerCenterQuestionService().GetModel((Guid)Eval("customerCenterQuestionId"))?.describe) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td class="<%# GetClassName(Eval("status").ToString()) %>"><%# GetFeedBackStatusName(Eval("status").ToString()) %></td>
                        <td><%# Eval("operateUser") %></td>
                        <td><%# Eval("operateTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a class="<%# GetProClassName(Eval("status").ToString()) %>" href="customerquestionrecord_edit.aspx?id=<%# Eval("id") %>"><%# GetProcessName(Eval("status").ToString()) %></a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
