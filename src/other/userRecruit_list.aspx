<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.userRecruit_list" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>招工订单</title>
    <script src="/admin/js/admin.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>招工订单</h2>
        <p>
            <asp:DropDownList ID="ddlStatus" runat="server">
                <asp:ListItem Value="-1">状态</asp:ListItem>
                <asp:ListItem Value="0">随时下架</asp:ListItem>
                <asp:ListItem Value="1">长期有效</asp:ListItem>
                <asp:ListItem Value="10">已过期</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlGet" runat="server">
                <asp:ListItem Value="-1">用工类型</asp:ListItem>
                <asp:ListItem Value="1">长期工</asp:ListItem>
                <asp:ListItem Value="2">临时工</asp:ListItem>
            </asp:DropDownList>
            <asp:DropDownList ID="ddlCategory" runat="server" />
            手机号：<asp:TextBox ID="txtKey" runat="server" />
            发布时间：<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="lbtnSearch_Click" />
        </p>
        <table id="orders" border="1">
            <tr><th>单号</th><th>标题</th><th>城市</th><th>发布人</th><th>手机号</th><th>工种</th><th>用工类型</th><th>薪资</th><th>浏览/报名</th><th>状态</th><th>发布时间</th><th>截止时间</th></tr>
            <% foreach (var item in userRecruitList) { %>
            <tr>
                <td><a href="../user/usertblOrder_edit.aspx?orderNo=<%= item.orderNo %>"><%= item.orderNo %></a></td>
                <td><%= HttpUtility.HtmlEncode(item.title) %></td>
                <td><%= HttpUtility.HtmlEncode(item.city) %></td>
                <td><%= HttpUtility.HtmlEncode(item.shipperName) %></td>
                <td><%= item.shipperTel %></td>
                <td><%= HttpUtility.HtmlEncode(item.workerTypeName) %></td>
                <td><%= item.employType %></td>
                <td><%= item.salary %> <%= HttpUtility.HtmlEncode(item.unitName) %></td>
                <td><%= item.browseCount %>/<%= item.applyCount %></td>
                <td><%= item.status == 1 ? "长期有效" : "随时下架" %></td>
                <td><%= item.createTime.ToString("yyyy-MM-dd HH:mm") %></td>
                <td><%= item.endTime.ToString("yyyy-MM-dd HH:mm") %></td>
            </tr>
            <% } %>
        </table>
        <p>每页<asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" />条</p>
        <div id="PageContent" runat="server"></div>
    </form>
</body>
</html>
