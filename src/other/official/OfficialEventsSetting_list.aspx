<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.official.OfficialEventsSetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>官方活动</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>官方活动</h2>
        <p><a href="OfficialEventsSetting_edit.aspx">添加活动</a>
            <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelele_Click" OnClientClick="return confirm('确认删除选中的活动吗？');">删除</asp:LinkButton></p>
        <table id="list" border="1">
            <tr><th>选择</th><th>说明</th><th>图片</th><th>链接</th><th>链接2</th><th>城市</th><th>展示端</th><th>类型</th><th>订单类型</th><th>排序</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%# Eval("id") %>' /></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("title")) %></td>
                        <td><%# GetPictureHtml(Eval("picture"), 0) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("link")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("link2")) %></td>
                        <td><%# HttpUtility.HtmlEncode(Eval("areas")) %></td>
                        <td><%# GetLocation(Eval("location")) %></td>
                        <td><%# Eval("type") %></td>
                        <td><%# Eval("ordertypes") %></td>
                        <td><%# Eval("sorted") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "上架" : "下架" %></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="OfficialEventsSetting_edit.aspx?id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:act('action=officalpush&id=<%# Eval("id") %>')">下架</a>
                            <a href="javascript:if(confirm('确认删除吗？'))act('action=remnovedofficial&id=<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
