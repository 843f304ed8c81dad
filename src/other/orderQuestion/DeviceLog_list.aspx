<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderQuestion.DeviceLog_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>设备日志</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>设备日志</h2>
        <p>用户（姓名或手机）：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="questionType" runat="server"><asp:ListItem Value="-1">问题等级</asp:ListItem><asp:ListItem Value="0">0 级</asp:ListItem><asp:ListItem Value="1">1 级</asp:ListItem><asp:ListItem Value="2">2 级</asp:ListItem><asp:ListItem Value="3">3 级</asp:ListItem></asp:DropDownList>
            上报时间：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="list" border="1">
            <tr><th>用户</th><th>等级</th><th>系统</th><th>版本</th><th>内容</th><th>上报时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# HttpUtility.HtmlEncode(GetUserName(Convert.ToString(Eval("userid")))) %></td>
                        <td><%# Eval("leavel") %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("DevicesSysType")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("AppVersion")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("content")) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
