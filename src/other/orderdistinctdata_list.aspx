<%@ Page Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.other.orderdistinctdata_list" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>订单数据筛选</title>
    <script src="/admin/js/admin.js"></script>
    <script src="report.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <h2>订单数据筛选</h2>
        <p>时间：<asp:DropDownList ID="ddlTime" runat="server"><asp:ListItem Value="-1">不限</asp:ListItem><asp:ListItem Value="0">年</asp:ListItem><asp:ListItem Value="1">月</asp:ListItem><asp:ListItem Value="2">日</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtTimeSpan" runat="server" />（年如 2024，月如 2024-05，日如 2024-05-01）</p>
        <p>状态：<asp:DropDownList ID="questionStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">进行中</asp:ListItem><asp:ListItem Value="1">已完成</asp:ListItem><asp:ListItem Value="2">已取消</asp:ListItem></asp:DropDownList>
            类型：<asp:DropDownList ID="ddlOrderType" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="1">即时单</asp:ListItem><asp:ListItem Value="2">预约单</asp:ListItem></asp:DropDownList>
            车型：<asp:DropDownList ID="ddlCar" runat="server" /> 城市：<asp:DropDownList ID="ddlCity" runat="server" />
            <asp:Button ID="btnSubmit" runat="server" Text="统计" OnClick="btnSubmit_Click" /></p>
        <p>订单数：<span id="sumCount"><%= sumCount %></span></p>
    </form>
</body>
</html>
