<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.Workergroupsetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>工人会员套餐</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>工人会员套餐</h2>
        <p><a href="workergroupsetting_edit.aspx">添加套餐</a></p>
        <table id="list" border="1">
            <tr><th>套餐</th><th>原价</th><th>优惠价</th><th>服务天数</th><th>用户组</th><th>下单说明</th><th>城市</th><th>工种</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td><td><%# Eval("amount") %></td><td><%# Eval("discountAmount") %></td><td><%# Eval("serviceDay") %></td>
                        <td><%# Eval("userGroup").ToString() == "1" ? "新用户" : Eval("userGroup").ToString() == "2" ? "老用户" : "全部" %></td><td><%# Eval("addOrderRemark") %></td>
                        <td><%# GetCityNameById(Eval("id")) %></td><td><%# GetCarNameById(Eval("id")) %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></td><td><%# Eval("createTime") %></td>
                        <td>
                            <a href="workergroupsetting_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:act('action=lockworkergroupbyid&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a>
                            <a href="javascript:if (confirm('确认删除该套餐吗？')) act('action=removeworkergroupbyid&id=<%# Eval("id") %>')">删除</a>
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
