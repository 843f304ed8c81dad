<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.memberCenter.membergroupsetting_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>司机会员套餐</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>司机会员套餐</h2>
        <p><a href="membergroupsetting_edit.aspx">添加套餐</a> <a href="memberitemsetting_list.aspx">会员特权</a></p>
        <p>
            <asp:DropDownList ID="ddlOrderType" runat="server"><asp:ListItem Value="">订单类型</asp:ListItem><asp:ListItem Value="1">搬家</asp:ListItem><asp:ListItem Value="2">货运</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="dllCartype" runat="server"><asp:ListItem Value="">车型</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlarea" runat="server"><asp:ListItem Value="">城市</asp:ListItem></asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="list" border="1">
            <tr><th>套餐</th><th>原价</th><th>优惠价</th><th>服务天数</th><th>订单类型</th><th>类型</th><th>城市</th><th>车型</th><th>状态</th><th>添加时间</th><th>操作</th></tr>
            <asp:Repeater ID="rptList" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("name") %></td><td><%# Eval("amount") %></td><td><%# Eval("discountAmount") %></td><td><%# Eval("serviceDay") %></td>
                        <td><%# Eval("orderTypes").ToString() == "2" ? "货运" : "搬家" %></td><td><%# Eval("recommendType").ToString() == "1" ? "推荐" : "普通" %></td>
                        <td><%# GetCityNameById(Eval("id")) %></td><td><%# GetCarNameById(Eval("id")) %></td>
                        <td><%# Convert.ToInt32(Eval("status")) == 1 ? "启用" : "禁用" %></td><td><%# Eval("createTime") %></td>
                        <td>
                            <a href="membergroupsetting_edit.aspx?action=edit&id=<%# Eval("id") %>">编辑</a>
                            <a href="javascript:act('action=lockmembergroupbyid&id=<%# Eval("id") %>&status=<%# Convert.ToInt32(Eval("status")) == 1 ? 0 : 1 %>')"><%# Convert.ToInt32(Eval("status")) == 1 ? "禁用" : "启用" %></a>
                            <a href="javascript:if (confirm('确认删除该套餐吗？')) act('action=removemembergroupbyid&id=<%# Eval("id") %>')">删除</a>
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
