<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.carTypePrice_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>用车价格配置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>用车价格配置</h2>
        <p>
            <a href="carTypePrice_edit.aspx">添加价格</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            <asp:DropDownList ID="ddlCarType" runat="server" />
            规格或城市：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>规格</th><th>城市</th><th>车型编码</th><th>起步价</th><th>起步里程</th><th>超里程单价</th><th>日租</th><th>时租</th><th>备注</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("Id") %>' /></td>
                        <td><%# Eval("Sku") %></td>
                        <td><%# Eval("City") %></td>
                        <td><%# Eval("CarCode") %></td>
                        <td><%# Eval("startMileagePrice") %></td>
                        <td><%# Eval("startMileage") %></td>
                        <td><%# Eval("overStartMileagePrice") %></td>
                        <td><%# Eval("dayPrice") %></td>
                        <td><%# Eval("hourPrice") %></td>
                        <td><%# Eval("Remark") %></td>
                        <td><%# Eval("CreateTime") %></td>
                        <td><a href="carTypePrice_edit.aspx?action=edit&id=<%# Eval("Id") %>">编辑</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
