<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.endorserSettings.endorser_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>代言人列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>代言人列表</h2>
        <p>
            <asp:DropDownList ID="ddlLock" runat="server" AutoPostBack="true" OnSelectedIndexChanged="lbtnLock_Click">
                <asp:ListItem Value="-1">启用状态</asp:ListItem><asp:ListItem Value="0">启用</asp:ListItem><asp:ListItem Value="1">禁用</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="endorserLock" runat="server" />
            注册时间 <asp:TextBox ID="txtStar" runat="server" placeholder="开始日期" /> - <asp:TextBox ID="txtEnd" runat="server" placeholder="结束日期" />
            <asp:TextBox ID="txtKey" runat="server" placeholder="姓名、手机或专属码" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出Excel" OnClick="btnExport_Click" />
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确定删除选中的代言人？')">删除</asp:LinkButton>
            <a href="endorserOrder_list.aspx">代言用户关联订单</a>
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>姓名</th><th>手机</th><th>专属码</th><th>城市</th><th>总金额</th><th>注册时间</th><th>状态</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("tel") %></td>
                        <td><%# Eval("uniqcode") %></td>
                        <td><%# Eval("city") %></td>
                        <td><%# Eval("totalAmount") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><%# GetUserLockName(Eval("isLock")) %></td>
                        <td>
                            <a href="endorser_edit.aspx?id=<%# Eval("id") %>">详情</a>
                            <a href="javascript:act('action=lockendorser&id=<%# Eval("id") %>&flag=<%# (bool)Eval("isLock") ? 0 : 1 %>')"><%# (bool)Eval("isLock") ? "启用" : "禁用" %></a>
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
