<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.openscreenad_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>开屏广告</title>
    <script src="/admin/js/admin.js"></script>
    <script src="content_ajax.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>开屏广告</h2>
        <p><a href="openscreenad_edit.aspx?action=add">添加开屏广告</a></p>
        <table id="list" border="1">
            <tr><th>说明</th><th>城市</th><th>图片</th><th>客户端</th><th>跳转方式</th><th>开始</th><th>结束</th><th>秒数</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("title"))) %></td>
                        <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("areas"))) %></td>
                        <td><%# GetPictureHtml(Eval("picture")) %></td>
                        <td><%# Eval("location") %></td>
                        <td><%# GetAdSettingType(Eval("type")) %></td>
                        <td><%# Eval("effective_start") %></td>
                        <td><%# Eval("effective_end") %></td>
                        <td><%# Eval("second") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 2 ? "已下架" : "启用" %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="openscreenad_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="#" onclick="return adminAjax('action=pubopenad&id=<%# Eval("id") %>', '确认下架吗？')">下架</a>
                            <a href="#" onclick="return adminAjax('action=removeopenad&id=<%# Eval("id") %>', '确认删除吗？')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
