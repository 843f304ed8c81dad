<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.carTypearea_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>车型地区设置</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>车型地区设置</h2>
        <p>
            <a href="../other/carTypearea_edit.aspx">添加</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            城市编码：<asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>城市</th><th>编码</th><th>车型</th><th>排序</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# GetCarAreaNameById(Eval("areaId")) %></td>
                        <td><%# Eval("areaId") %></td>
                        <td><%# GetCarNameById(Eval("carTypeId")) %></td>
                        <td><%# Eval("sortId") %></td>
                        <td><%# GetAreaStatusName(Eval("status")) %></td>
                        <td><%# Eval("insertTime") %></td>
                        <td><a href="../other/carTypearea_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
