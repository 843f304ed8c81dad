<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.user.car_verify.carverify_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车贴验证设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车贴验证设置</h2>
        <p><a href="carverify_edit.aspx?action=add">新增设置</a></p>
        <table id="list" border="1">
            <tr><th>运营区域</th><th>车型</th><th>开始时间</th><th>结束时间</th><th>样图</th><th>状态</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetCarAreaNameById(Eval("areaId")) %></td>
                        <td><%# GetCarNameById(Eval("carTypeId")) %></td>
                        <td><%# Eval("startValidateTime", "{0:yyyy-MM-dd}") %></td>
                        <td><%# Eval("endValidateTime", "{0:yyyy-MM-dd}") %></td>
                        <td><%# GetPictureHtml(Eval("resourcesPictureId"), 0) %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="carverify_edit.aspx?action=edit&id=<%# Eval("id") %>">修改</a>
                            <a href="javascript:act('action=lockcarverify&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a> <a href="javascript:if(confirm('确认删除吗？'))act('action=removecarverify&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
