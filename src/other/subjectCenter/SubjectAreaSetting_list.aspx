<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.subjectCenter.SubjectAreaSetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>城市车型考题</title>
    <script src="/admin/js/admin.js"></script>
    <script>function act(q) { if (confirm('确认删除该城市车型的考题吗？')) fetch('../../ajax/admin_ajax.ashx?' + q).then(function (r) { return r.json(); }).then(function (j) { alert(j.msg); location.reload(); }); }</script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>城市车型考题</h2>
        <p><a href="subject_list.aspx?action=add">添加（先选考题）</a> <a href="subject_list.aspx">考题列表</a></p>
        <table id="list" border="1">
            <tr><th>城市</th><th>车型</th><th>题数</th><th>前两题</th><th>设置时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetAreaName(Convert.ToInt32(Eval("areaId"))) %></td>
                        <td><%# GetCarsName((Guid)Eval("carTypeId")) %></td>
                        <td><%# GetCount(Eval("areaId"), Eval("carTypeId")) %></td>
                        <td><pre><%# HttpUtility.HtmlEncode(GetContent(Eval("areaId"), Eval("carTypeId"))) %></pre></td>
                        <td><%# Eval("createTime", "{0:yyyy-MM-dd HH:mm}") %></td>
                        <td><a href="SubjectAreaSetting_edit.aspx?action=show&id=<%# Eval("areaId") %>&carId=<%# Eval("carTypeId") %>">查看</a>
                            <a href="SubjectAreaSetting_edit.aspx?action=edit&id=<%# Eval("areaId") %>&carId=<%# Eval("carTypeId") %>">编辑</a>
                            <a href="javascript:act('action=removeareasubbyquestionid&areaId=<%# Eval("areaId") %>&carTypeId=<%# Eval("carTypeId") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
