<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.enterprise.enterprisesetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>企业账户列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>企业账户列表</h2>
        <div id="floatHead" runat="server" visible="false">企业账户（按角色显示）</div>
        <p>
            <a href="enterprisesetting_edit.aspx?action=add">添加企业</a>
            <asp:TextBox ID="txtKey" runat="server" placeholder="企业名称" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>企业名称</th><th>信用代码</th><th>管理员</th><th>管理员电话</th><th>余额</th><th>订单数</th><th>未取消订单</th><th>完成订单</th><th>员工数</th><th>充值次数</th><th>充值金额</th><th>跟进人</th><th>添加时间</th><th id="sta" runat="server">状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("creditCode") %></td>
                        <td><%# Eval("sysName") %></td>
                        <td><%# Eval("sysTel") %></td>
                        <td><%# Eval("balance") %></td>
                        <td><%# GetEnterpriseOrdeConunt(Eval("id")) %></td>
                        <td><%# GetEnterpriseAddOrdeConunt(Eval("id")) %></td>
                        <td><%# GetEnterpriseFinishOrdeConunt(Eval("id")) %></td>
                        <td><%# GetEnterpriseChildCount(Eval("id")) %></td>
                        <td><%# GetEnterpriseChargeCount(Eval("id")) %></td>
                        <td><%# GetEnterpriseChargeAmount(Eval("id")) %></td>
                        <td><%# Eval("followUser") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></td>
                        <td>
                            <a href="enterprisesetting_edit.aspx?id=<%# Eval("id") %>">详情</a>
                            <a href="enterpriseusersetting_list.aspx?id=<%# Eval("id") %>">添加员工</a>
                            <a href="javascript:act('action=lockcampany&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></a>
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
