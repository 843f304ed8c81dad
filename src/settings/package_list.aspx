<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.settings.package_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>服务项</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>服务项</h2>
        <p>
            <a href="package_edit.aspx">添加服务项</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            城市：<asp:DropDownList ID="ddlOpenCity" runat="server" />
            名称：<asp:TextBox ID="txtKey" runat="server" />
            <asp:DropDownList ID="ddlbankName" runat="server" Visible="false" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>名称</th><th>城市</th><th>价格</th><th>单位</th><th>控件类型</th><th>排序</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("areas") %></td>
                        <td><%# Eval("price") %></td>
                        <td><%# Eval("UnitName") %></td>
                        <td><%# showControlName(Eval("ControlType").ToString()) %></td>
                        <td><%# Eval("sortid") %></td>
                        <td><a href="package_edit.aspx?id=<%# Eval("id") %>">编辑</a> <a href="package_edit.aspx?action=look&id=<%# Eval("id") %>">查看</a> <a href="javascript:if(confirm('确认删除吗？'))act('action=removepackage&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
