<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.appUpdate.applicationupdatesetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>应用更新</title>
    <script src="/admin/js/admin.js"></script>
    <script src="../activities/activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>应用更新</h2>
        <p><a href="applicationupdatesetting_edit.aspx">添加更新</a></p>
        <table id="list" border="1">
            <tr><th>标题</th><th>副标题</th><th>目标平台</th><th>版本号</th><th>强制更新</th><th>计划更新时间</th><th>状态</th><th>发布时间</th><th>创建时间</th><th>修改时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("title") %></td>
                        <td><%# Eval("subtitle") %></td>
                        <td><%# Eval("apUpdateTargetPlatform") %></td>
                        <td><%# Eval("apUpdateCode") %></td>
                        <td><%# (bool)Eval("isForceUpdate") ? "是" : "否" %></td>
                        <td><%# Eval("apPreUpdateTime") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "已发布" : "未发布" %></td>
                        <td><%# Eval("apUpdateTime") %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><%# Eval("updateTime") %></td>
                        <td><a href="applicationupdatesetting_edit.aspx?id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:act('lockapplicationbyid','<%# Eval("id") %>',<%# 1 - Convert.ToInt32(Eval("status")) %>)"><%# Convert.ToInt32(Eval("status")) == 1 ? "撤回" : "发布" %></a>
                            <a href="javascript:act('removeapplicationbyid','<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
