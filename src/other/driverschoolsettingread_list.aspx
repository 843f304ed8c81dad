<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.driverschoolsettingread_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机学堂学习记录</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机学堂学习记录</h2>
        <asp:HiddenField ID="hidValue" runat="server" />
        <p>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            <asp:DropDownList ID="ddlGetType" runat="server"><asp:ListItem Value="-1">用户类型</asp:ListItem><asp:ListItem Value="2">司机</asp:ListItem><asp:ListItem Value="3">工人</asp:ListItem></asp:DropDownList>
            学习时间 <asp:TextBox ID="txtStar" runat="server" Width="90" /> - <asp:TextBox ID="txtEnd" runat="server" Width="90" />
            姓名/手机 <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <p>合计：<span id="total"><%= totalSumAmount %></span></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>用户</th><th>文章</th><th>学习次数</th><th>学习时间</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetUserName(Eval("userId"), 1))) %><%# HttpUtility.HtmlEncode(Convert.ToString(GetWorkerName(Eval("userId")))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(GetStudy((Guid)Eval("schoolSettingId")))) %></td>
                        <td><%# Eval("StudyCount") %></td>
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
