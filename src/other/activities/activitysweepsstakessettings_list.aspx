<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitysweepsstakessettings_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>扫码抽奖</title>
    <script src="/admin/js/admin.js"></script>
    <script src="activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>扫码抽奖</h2>
        <p><a href="activitysweepsstakessettings_edit.aspx">添加扫码抽奖</a> <a href="activitysweepsstakesrecord_list.aspx">中奖记录</a></p>
        <table id="list" border="1">
            <tr><th>活动编码</th><th>奖品</th><th>间隔天数</th><th>状态</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("code") %></td>
                        <td><%# GetGifContentById(Eval("id")) %></td>
                        <td><%# Eval("intervalDays") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "停用" %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="activitysweepsstakessettings_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:act('lockctivitysweeps','<%# Eval("id") %>',<%# 1 - Convert.ToInt32(Eval("status")) %>)"><%# Convert.ToInt32(Eval("status")) == 1 ? "停用" : "启用" %></a>
                            <a href="javascript:act('removeactivitysweeps','<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
