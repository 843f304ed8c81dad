<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.pushSettings.pusharea_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>推送地区设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>推送地区设置</h2>
        <p><a href="pusharea_edit.aspx?action=add">添加推送地区</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确认删除选中地区的推送设置吗？');">删除</asp:LinkButton>
            城市编码：<asp:TextBox ID="txtKey" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" /></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>城市编码</th><th>城市</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("areaId") %>' /></td>
                        <td><%# Eval("areaId") %></td>
                        <td><%# (string)Eval("areaId") == "1" ? "全国" : new RENVENIX.Content.Service.CityService().GetModel(Convert.ToInt64("0" + Eval("areaId")))?.name %></td>
                        <td><%# GetAreaStatusName(Eval("status")) %></td>
                        <td><%# Eval("insertTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="pusharea_edit.aspx?id=<%# Eval("areaId") %>">编辑</a>
                            <a href="javascript:act('action=lockcarpusharea&id=<%# Eval("areaId") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a>
                            <a href="javascript:if(confirm('确认删除吗？'))act('action=removecarareasetting&id=<%# Eval("areaId") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
