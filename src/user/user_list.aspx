<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.user_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>司机与供应商账号</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机与供应商账号</h2>
        <p>
            <asp:DropDownList ID="ddlLevel" runat="server"><asp:ListItem Value="-1">等级</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="-1">审核状态</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已通过</asp:ListItem><asp:ListItem Value="2">未通过</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlLock" runat="server">
                <asp:ListItem Value="-1">启用状态</asp:ListItem><asp:ListItem Value="0">启用</asp:ListItem><asp:ListItem Value="1">禁用</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名或手机" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确定删除选中的账号？')">删除</asp:LinkButton>
        </p>
        <table border="1" cellspacing="0" cellpadding="4">
            <tr><th>选择</th><th>姓名</th><th>手机</th><th>城市</th><th>车牌</th><th>注册时间</th><th>状态</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("tel") %></td>
                        <td><%# Eval("city") %></td>
                        <td><%# Eval("carNo") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# GetUserLockName(Eval("isLock")) %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" Width="40" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
