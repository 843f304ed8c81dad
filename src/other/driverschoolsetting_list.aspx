<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.driverschoolsetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机学堂</title>
    <script src="/admin/js/admin.js"></script>
    <script src="content_ajax.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机学堂</h2>
        <p>
            <a href="driverschoolsetting_edit.aspx?action=add">添加文章</a>
            <a href="driverschoolsettingread_list.aspx">学习记录</a>
            <asp:DropDownList ID="ddlGet" runat="server"><asp:ListItem Value="0">所属位置</asp:ListItem><asp:ListItem Value="1">司机端</asp:ListItem><asp:ListItem Value="2">工人端</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlTypes" runat="server"><asp:ListItem Value="0">所属类别</asp:ListItem><asp:ListItem Value="1">平台规则</asp:ListItem><asp:ListItem Value="2">接单技巧</asp:ListItem><asp:ListItem Value="3">课堂培训</asp:ListItem><asp:ListItem Value="4">常见问题</asp:ListItem><asp:ListItem Value="5">注册规则</asp:ListItem><asp:ListItem Value="6">计费规则</asp:ListItem><asp:ListItem Value="7">会员规则</asp:ListItem><asp:ListItem Value="8">订单规则</asp:ListItem><asp:ListItem Value="9">处罚规则</asp:ListItem><asp:ListItem Value="10">服务要求</asp:ListItem></asp:DropDownList>
            标题 <asp:TextBox ID="txtKey" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>标题</th><th>类别</th><th>位置</th><th>排序</th><th>图片</th><th>链接</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("title"))) %></td>
                        <td><%# GetDriverSchoolType(Eval("type")) %></td>
                        <td><%# Eval("location") %></td>
                        <td><%# Eval("sortId") %></td>
                        <td><%# GetPictureHtml(Eval("picture")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("content"))) %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="driverschoolsetting_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="#" onclick="return adminAjax('action=removedriverschool&id=<%# Eval("id") %>', '确认删除吗？')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
