<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.activities.activitiesgifsetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>优惠礼包</title>
    <script src="/admin/js/admin.js"></script>
    <script src="activities.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>优惠礼包</h2>
        <p><a href="activitiesgifsetting_edit.aspx">添加礼包</a> <a href="activitiesgifrecord_list.aspx">礼包使用统计</a></p>
        <table id="list" border="1">
            <tr><th>合作平台</th><th>礼包描述</th><th>兑换码</th><th>优惠内容</th><th>有效天数</th><th>状态</th><th>创建时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetCollAborateName(Eval("activityCorrelationSettingId")) %></td>
                        <td><%# Eval("name") %></td>
                        <td><%# Eval("code") %></td>
                        <td><%# GetGifContentById(Eval("id")) %></td>
                        <td><%# Eval("intervalDays") %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "停用" %></td>
                        <td><%# Eval("createTime") %></td>
                        <td><a href="activitiesgifsetting_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="activitiesgifdetail_list.aspx?id=<%# Eval("id") %>">规则</a>
                            <a href="activitiesgifrecord_edit.aspx?id=<%# Eval("id") %>">使用记录</a>
                            <a href="javascript:act('lockctivitiesgif','<%# Eval("id") %>',<%# 1 - Convert.ToInt32(Eval("status")) %>)"><%# Convert.ToInt32(Eval("status")) == 1 ? "停用" : "启用" %></a>
                            <a href="javascript:act('removeactivitiesgif','<%# Eval("id") %>')">删除</a></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
