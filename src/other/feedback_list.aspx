<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.feedback_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>意见反馈</title>
    <script src="/admin/js/admin.js"></script>
    <script src="content_ajax.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>意见反馈</h2>
        <p>
            <asp:DropDownList ID="ddlDeal" runat="server"><asp:ListItem Value="-1">处理状态</asp:ListItem><asp:ListItem Value="0">待处理</asp:ListItem><asp:ListItem Value="1">已处理</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1">身份</asp:ListItem><asp:ListItem Value="1">C端</asp:ListItem><asp:ListItem Value="2">司机端</asp:ListItem><asp:ListItem Value="3">工人端</asp:ListItem></asp:DropDownList>
            反馈时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            <asp:DropDownList ID="ddlcoloum" runat="server" />
            <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>昵称</th><th>手机号</th><th>身份</th><th>内容</th><th>反馈时间</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetLinkUrlByFeedType(Eval("userId"), Eval("userType"), Eval("userName")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("userTel"))) %></td>
                        <td><%# GetFeedUserTypeName(Eval("userType").ToString()) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("content"))) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td class="<%# GetClassName(Eval("status").ToString()) %>"><%# GetFeedBackStatusName(Eval("status").ToString()) %></td>
                        <td class="<%# GetProClassName(Eval("status").ToString()) %>"><a href="feedback_edit.aspx?id=<%# Eval("id") %><%# Eval("status").ToString() == "1" ? "&action=show" : "" %>"><%# GetProcessName(Eval("status").ToString()) %></a>
                            <a href="#" onclick="return adminAjax('action=dealfeedback&id=<%# Eval("id") %>', '确认标为已处理吗？')">标为已处理</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='feedback_list.aspx?pageSize='+this.value"><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="100">100</asp:ListItem></asp:DropDownList> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
