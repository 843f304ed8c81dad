<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserSettings.endorserdriversetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机邀请奖励设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机邀请奖励设置</h2>
        <p>
            <asp:DropDownList ID="ddlOpenCity" runat="server" />
            <asp:DropDownList ID="ddlOpenCar" runat="server" />
            奖励金额 <asp:TextBox ID="txtKey" runat="server" Width="80" />
            完成订单金额 <asp:TextBox ID="txtOrderAmount" runat="server" Width="80" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>城市</th><th>车型</th><th>奖励金额</th><th>完成订单金额</th><th>完成订单数</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetAreaName(Convert.ToInt32(Eval("areaId"))) %></td>
                        <td><%# GetCarName((Guid)Eval("carTypeId")) %></td>
                        <td><%# Eval("amount") %></td>
                        <td><%# Eval("finishedOrderAmount") %></td>
                        <td><%# Eval("finishedOrderCount") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="javascript:if (confirm('确认删除该设置吗？')) act('action=removeendorsersetting&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
