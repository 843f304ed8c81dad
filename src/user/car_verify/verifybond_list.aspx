<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.car_verify.verifybond_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车贴奖励设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车贴奖励设置</h2>
        <p>城市：<asp:DropDownList ID="ddlOpenCity" runat="server" />
            车型：<asp:DropDownList ID="ddlOpenCar" runat="server" />
            金额：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnAdd" runat="server" Text="添加" OnClick="btnAdd_Click" /></p>
        <table id="list" border="1">
            <tr><th>城市</th><th>车型</th><th>奖励金额</th><th>状态</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetAreaName(Convert.ToInt32(Eval("areaId"))) %></td>
                        <td><%# GetCarName((Guid)Eval("carTypeId")) %></td>
                        <td><%# Eval("awardAmount", "{0:0.00}") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="javascript:act('action=lockcarverifybond&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a> <a href="javascript:if(confirm('确认删除吗？'))act('action=verifyremove&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
