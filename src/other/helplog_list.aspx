<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.helplog_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>助力领券记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>助力领券记录</h2>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            <asp:DropDownList ID="ddlGetType" runat="server"><asp:ListItem Value="-1">获取方式</asp:ListItem><asp:ListItem Value="1">广告</asp:ListItem><asp:ListItem Value="2">分享</asp:ListItem><asp:ListItem Value="3">发放</asp:ListItem><asp:ListItem Value="8">购买</asp:ListItem><asp:ListItem Value="9">兑换</asp:ListItem></asp:DropDownList>
            时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            姓名/手机 <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
            <asp:Button ID="btnExport" runat="server" Text="导出" OnClick="btnExport_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>领券用户</th><th>助力用户</th><th>金额</th><th>获取方式</th><th>时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetUserName(Eval("userId"), 2))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetUserName(Eval("helpUserId"), 2))) %></td>
                        <td><%# Eval("amount") %></td>
                        <td><%# GetDiscountGetTypeName(Eval("getType").ToString()) %></td>
                        <td><%# Eval("createTime") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
