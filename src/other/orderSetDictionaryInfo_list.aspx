<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderSetDictionaryInfo_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单常规项</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单常规项</h2>
        <p><a href="orderSetDictionaryInfo_list.aspx?type=1">取消原因</a> <a href="orderSetDictionaryInfo_list.aspx?type=2">评价项</a>
            <a href="orderSetDictionaryInfo_edit.aspx?type=<%= Server.UrlEncode(Request.QueryString["type"]) %>">新增</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确定删除选中的记录吗？');">删除选中</asp:LinkButton></p>
        <table id="items" border="1">
            <tr><th>选择</th><th>说明</th><th>类型</th><th>订单类型</th><th>原因类型</th><th>星级</th><th>比例</th><th>城市</th><th>排序</th><th>备注</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("value")) %></td>
                        <td><%# GetOrderDictionaryType(Eval("type")) %></td>
                        <td><%# Eval("userType") %></td>
                        <td><%# GetReasonType(Eval("reasonType")) %></td>
                        <td><%# Eval("star") %></td>
                        <td><%# Eval("correspSouce") %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("areas")) %></td>
                        <td><%# Eval("sortId") %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("flag")) %></td>
                        <td><a href="orderSetDictionaryInfo_edit.aspx?id=<%# Eval("id") %>&type=<%# Eval("type") %>">修改</a> <a href="javascript:act('action=puborderdic&id=<%# Eval("id") %>')">发布</a> <a href="javascript:if(confirm('确认删除吗？'))act('action=removedorderdic&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页<asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" />条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
