<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.enterprise.enterprisemanager_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>企业余额管理</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>企业余额管理</h2>
        <p>
            <asp:TextBox ID="txtKey" runat="server" placeholder="企业名称" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>企业名称</th><th>管理员</th><th>管理员电话</th><th>余额</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("sysName") %></td>
                        <td><%# Eval("sysTel") %></td>
                        <td><%# Eval("balance") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td>
                            <a href="enterprisemanager_edit.aspx?id=<%# Eval("id") %>">余额明细</a>
                            <a href="enterpriserecharge_edit.aspx?id=<%# Eval("id") %>">充值</a>
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
