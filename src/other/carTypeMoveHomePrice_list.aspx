<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carTypeMoveHomePrice_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>搬家价格配置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>搬家价格配置</h2>
        <p>
            <a href="carTypeMoveHomePrice_edit.aspx">添加价格</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>名称</th><th>城市</th><th>车型编码</th><th>搬运费</th><th>超50米</th><th>超时费</th><th>司机帮忙费</th><th>司机搬运费</th><th>楼层费</th><th>空跑费</th><th>停车费</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("remark") %></td>
                        <td><%# Eval("areas") %></td>
                        <td><%# Eval("carCode") %></td>
                        <td><%# Eval("carryFee") %></td>
                        <td><%# Eval("over50") %></td>
                        <td><%# Eval("overtimeFee") %></td>
                        <td><%# Eval("driverHelpFee") %></td>
                        <td><%# Eval("driverMoveFee") %></td>
                        <td><%# Eval("floorPrice") %></td>
                        <td><%# Eval("dryRunFee") %></td>
                        <td><%# Eval("stopPrice") %></td>
                        <td><a href="carTypeMoveHomePrice_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
