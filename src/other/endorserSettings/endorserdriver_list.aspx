<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserSettings.endorserdriver_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机邀请列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机邀请列表</h2>
        <p>
            最近邀请时间 <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名或手机" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>姓名</th><th>手机</th><th>专属码</th><th>最近邀请时间</th><th>城市</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("tel") %></td>
                        <td><%# Eval("uniqCode") %></td>
                        <td><%# Eval("updateTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# Eval("city") %></td>
                        <td><%# GetUserStatusName(Eval("dbo_User_status")) %></td>
                        <td><a href="endorserdriver_edit.aspx?id=<%# Eval("dbo_User_id") %>">邀请详情</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
