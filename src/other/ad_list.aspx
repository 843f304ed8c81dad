<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.ad_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>广告列表</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>广告列表</h2>
        <p>
            <a href="ad_edit.aspx">添加广告</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClientClick="return confirm('确认删除选中的记录吗？')" OnClick="btnDelele_Click">删除</asp:LinkButton>
        </p>
        <table id="list" border="1">
            <tr><th>选择</th><th>说明</th><th>排序</th><th>客户端</th><th>业务类型</th><th>城市</th><th>图片</th><th>链接</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# Eval("title") %></td>
                        <td><%# Eval("sortId") %></td>
                        <td><%# Eval("location") %></td>
                        <td><%# Eval("ordertypes") %></td>
                        <td><%# Eval("areas") %></td>
                        <td><%# GetPictureHtml(Eval("picture")) %></td>
                        <td><%# Eval("link") %></td>
                        <td><%# Eval("status") %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="ad_edit.aspx?id=<%# Eval("id") %>">编辑</a> <a href="javascript:act('action=pubad&id=<%# Eval("id") %>')">发布</a> <a href="javascript:if(confirm('确认删除吗？'))act('action=removead&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
