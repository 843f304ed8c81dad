<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.area_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>开通城市</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>开通城市</h2>
        <p>
            <a href="area_edit.aspx">添加城市</a>
            <a href="area_settings.aspx">车辆设置</a>
            <a href="areaWorker_settings.aspx">工人设置</a>
            <a href="cityqr_list.aspx">城市二维码</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的城市吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            城市：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>城市</th><th>编码</th><th>状态</th><th>统一城市</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("cityId") %></td>
                        <td><%# GetAreaStatusName(Eval("status")) %></td>
                        <td><%# Eval("unifyCity") %></td>
                        <td>
                            <a href="area_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="area_edit.aspx?action=look&id=<%# Eval("id") %>">查看</a>
                            <a href="area_settings.aspx?action=edit&areaid=<%# Eval("id") %>">车辆设置</a>
                            <a href="areaWorker_settings.aspx?action=edit&areaid=<%# Eval("id") %>">工人设置</a>
                            <a href="../other/area_Msg.aspx?id=<%# Eval("id") %>">复制开通</a>
                            <a href="javascript:act('action=lockarea&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a>
                            <a href="javascript:act('action=lockziying&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("isOpenDriverQuality")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("isOpenDriverQuality")) == 1 ? "关闭自营" : "开通自营" %></a>
                            <a href="javascript:act('action=lockmovehouse&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("isOpenMoveHouse")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("isOpenMoveHouse")) == 1 ? "关闭搬家" : "开通搬家" %></a>
                            <a href="javascript:act('action=lockfreight&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("isOpenFreight")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("isOpenFreight")) == 1 ? "关闭货运" : "开通货运" %></a>
                            <a href="javascript:act('action=lockworker&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("isOpenWorker")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("isOpenWorker")) == 1 ? "关闭工人" : "开通工人" %></a>
                            <a href="javascript:act('action=lockspecialcar&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("isOpenSpecialCar")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("isOpenSpecialCar")) == 1 ? "关闭特殊车" : "开通特殊车" %></a>
                            <a href="javascript:if(confirm('确认删除吗？'))act('action=removearea&id=<%# Eval("id") %>')">删除</a>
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
