<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activityexchangesetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>兑换码</title>
    <script src="/admin/js/admin.js"></script>
    <script src="activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>兑换码</h2>
        <p><a href="activityexchangesetting_edit.aspx">添加兑换码</a> <a href="activityexchangerecord_list.aspx">兑换记录</a></p>
        <table id="list" border="1">
            <tr><th>兑换码</th><th>链接</th><th>奖品</th><th>有效天数</th><th>状态</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("code") %></td>
                        <td><%# Eval("link") %></td>
                        <td><%# GetGifContentById(Eval("id")) %></td>
                        <td><%# Eval("intervalDays") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "停用" %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="activityexchangesetting_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="activityexchangerecord_edit.aspx?id=<%# Eval("id") %>">奖品</a>
                            <a href="javascript:act('lockctivity','<%# Eval("id") %>',<%# 1 - Convert.ToInt32(Eval("status")) %>)"><%# Convert.ToInt32(Eval("status")) == 1 ? "停用" : "启用" %></a>
                            <a href="javascript:act('removeactivity','<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
