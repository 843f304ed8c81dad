<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.pushSettings.push_whitelist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>推送白名单</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>推送白名单</h2>
        <p><asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确认删除选中的名单吗？');">删除</asp:LinkButton>
            <asp:DropDownList ID="ddlLock" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lbtnLock_Click"><asp:ListItem Value="-1">锁定状态</asp:ListItem><asp:ListItem Value="0">未锁定</asp:ListItem><asp:ListItem Value="1">已锁定</asp:ListItem></asp:DropDownList>
            姓名：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" /></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>姓名</th><th>用户编号</th><th>锁定</th><th>备注</th><th>加入时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("username")) %></td>
                        <td><%# Eval("userId") %></td>
                        <td><%# (bool)Eval("isLock") ? "已锁定" : "未锁定" %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("remorks")) %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="javascript:act('action=lockspecialuser&id=<%# Eval("id") %>&flag=<%# (bool)Eval("isLock") ? 0 : 1 %>')"><%# (bool)Eval("isLock") ? "解锁" : "锁定" %></a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
