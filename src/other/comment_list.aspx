<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.comment_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>评价列表</title>
    <script src="/admin/js/admin.js"></script>
    <script src="content_ajax.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>评价列表</h2>
        <p>
            <asp:DropDownList ID="ddlColoum" runat="server" />
            <asp:TextBox ID="txtKey" runat="server" />
            <asp:CheckBox ID="ckContent" runat="server" Text="只看有内容的评价" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>订单号</th><th>评价方</th><th>被评价方</th><th>星级</th><th>内容</th><th>状态</th><th>处理说明</th><th>处理人</th><th>处理时间</th><th>评价时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("orderNo") %></td>
                        <td><%# HttpUtility.HtmlEncode(GetUserName(Eval("shipperId"), 2)) %></td>
                        <td><%# HttpUtility.HtmlEncode(GetUserName(Eval("driverId"), Convert.ToString(Eval("orderNo")))) %></td>
                        <td><%# Eval("star") %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("content"))) %></td>
                        <td class="<%# GetClassName(Eval("status").ToString()) %>"><%# Convert.ToInt32(Eval("enabled")) == 0 ? "已屏蔽" : "正常" %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("reason"))) %></td>
                        <td><%# Eval("dealUser") %></td>
                        <td><%# Eval("dealTime") %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="comment_edit.aspx?id=<%# Eval("id") %>">处理</a>
                            <a href="#" onclick="return adminAjax('action=lockcomment&id=<%# Eval("id") %>', '确认屏蔽该评价吗？')">屏蔽</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:DropDownList ID="ddltxtPageNum" runat="server" onchange="location.href='comment_list.aspx?pageSize='+this.value"><asp:ListItem Value="10">10</asp:ListItem><asp:ListItem Value="20">20</asp:ListItem><asp:ListItem Value="30">30</asp:ListItem><asp:ListItem Value="50">50</asp:ListItem><asp:ListItem Value="100">100</asp:ListItem></asp:DropDownList> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
