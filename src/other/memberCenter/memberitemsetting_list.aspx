<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.memberitemsetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>会员特权</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>会员特权</h2>
        <p><a href="memberitemsetting_edit.aspx">添加特权</a> <a href="membergroupsetting_list.aspx">会员套餐</a></p>
        <table id="list" border="1">
            <tr><th>图片</th><th>特权</th><th>说明</th><th>金额</th><th>城市</th><th>车型</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# GetPictureHtml(Eval("pictureId")) %></td><td><%# Eval("name") %></td><td><%# Eval("describe") %></td><td><%# Eval("amount") %></td>
                        <td><%# GetCityNameById(Eval("id")) %></td><td><%# GetCarNameById(Eval("id")) %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></td><td><%# Eval("createTime") %></td>
                        <td>
                            <a href="memberitemsetting_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:act('action=lockmemberbyid&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a>
                            <a href="javascript:if (confirm('确认删除该特权吗？')) act('action=removememberbyid&mid=<%# Eval("id") %>')">删除</a>
                        </td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" Width="40" /> 条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
