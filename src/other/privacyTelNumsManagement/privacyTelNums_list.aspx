<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.privacyTelNumsManagement.privacyTelNums_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>隐私号码列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>隐私号码列表</h2>
        <p><a href="privacyTelNums_edit.aspx">添加号码</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确认删除选中的号码吗？');">删除</asp:LinkButton></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>号码</th><th>类型</th><th>号码池</th><th>城市</th><th>状态</th><th>付费时间</th><th>备注</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("telNum")) %></td>
                        <td><%# GetPrivacyNumType(Eval("telType")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("poolKey")) %></td>
                        <td><%# new RENVENIX.Content.Service.CityService().GetModel(Convert.ToInt64("0" + Eval("area")))?.name %></td>
                        <td><%# GetPrivacyNumStatus(Eval("status")) %></td>
                        <td><%# Eval("payTime", "{0:yyyy-MM-dd}") %></td>
                        <td><%# Eval("remorks") %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="privacyTelNums_edit.aspx?id=<%# Eval("id") %>">编辑</a> <a href="javascript:if(confirm('确认删除吗？'))act('action=privacytelnums&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
