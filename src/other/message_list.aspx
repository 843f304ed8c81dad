<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.message_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>系统消息</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>系统消息</h2>
        <p>
            <a href="message_edit.aspx">发送消息</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
            <asp:DropDownList ID="ddlGet" runat="server"><asp:ListItem Value="0">接收方</asp:ListItem><asp:ListItem Value="1">C端</asp:ListItem><asp:ListItem Value="2">司机端</asp:ListItem><asp:ListItem Value="4">工人端</asp:ListItem><asp:ListItem Value="3">所有客户端</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlSend" runat="server"><asp:ListItem Value="0">发送方式</asp:ListItem><asp:ListItem Value="1">APP</asp:ListItem><asp:ListItem Value="2">短信</asp:ListItem><asp:ListItem Value="3">APP+短信</asp:ListItem></asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>标题</th><th>内容</th><th>接收方</th><th>发送方式</th><th>城市</th><th>车型</th><th>链接</th><th>发送时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("title"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("content"))) %></td>
                        <td><%# GetName(Eval("getType").ToString()) %></td>
                        <td><%# SendName(Eval("sendType").ToString()) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("citys"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("carcodes"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("link"))) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="javascript:if(confirm('确认删除吗？'))act('action=removemessage&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
