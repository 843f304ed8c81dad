<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.userRecruitCall_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>招工通话记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>招工通话记录</h2>
        <p>
            <asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="-1">通话状态</asp:ListItem>
                <asp:ListItem Value="0">未接通</asp:ListItem>
                <asp:ListItem Value="1">已接通</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlGet" runat="server">
                <asp:ListItem Value="-1">用工类型</asp:ListItem>
                <asp:ListItem Value="1">长期工</asp:ListItem>
                <asp:ListItem Value="2">临时工</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlCategory" runat="server" />
            手机号：<asp:TextBox ID="txtKey" runat="server" />
            通话时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="calls" border="1">
            <tr><th>单号</th><th>主叫</th><th>隐私号</th><th>被叫</th><th>状态</th><th>开始</th><th>结束</th><th>时长（秒）</th><th>录音</th><th>记录时间</th></tr>
            <% foreach (var item in VirtualMobileCallLogList) { %>
            <tr>
                <td><%= item.orderNo %></td>
                <td><%= item.phoneNo %></td>
                <td><%= item.secretNo %></td>
                <td><%= item.peerNo %></td>
                <td><%= item.status == 1 ? "已接通" : "未接通" %></td>
                <td><%= item.startTime %></td>
                <td><%= item.releaseTime %></td>
                <td><%= item.callSeconds %></td>
                <td><%= HttpUtility.HtmlEncode(item.recordUrl) %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
            </tr>
            <% } %>
        </table>
        <p>每页<asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" />条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
