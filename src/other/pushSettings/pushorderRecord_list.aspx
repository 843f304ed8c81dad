<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.pushSettings.pushorderRecord_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单推送记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单推送记录</h2>
        <p>订单号：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="questionStatus" runat="server"><asp:ListItem Value="-1">推送范围</asp:ListItem><asp:ListItem Value="3">3 公里</asp:ListItem><asp:ListItem Value="5">5 公里</asp:ListItem><asp:ListItem Value="10">10 公里</asp:ListItem><asp:ListItem Value="20">20 公里</asp:ListItem></asp:DropDownList>
            推送时间：<asp:TextBox ID="txtStar" runat="server" Width="100" /> - <asp:TextBox ID="txtEnd" runat="server" Width="100" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="list" border="1">
            <tr><th>订单号</th><th>用户</th><th>设备</th><th>推送类型</th><th>范围(公里)</th><th>距离(公里)</th><th>推送时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><a href="pushorderRecord_edit.aspx?orderNo=<%# HttpUtility.UrlEncode((string)Eval("orderNo")) %>"><%# HttpUtility.HtmlEncode(Eval("orderNo")) %></a></td>
                        <td><%# HttpUtility.HtmlEncode(GetUserName(Convert.ToString(Eval("userId")))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("mobileId")) %></td>
                        <td><%# Eval("pushType") %></td>
                        <td><%# Eval("range") %></td>
                        <td><%# Eval("distance") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm:ss}") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
