<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Order_Status" %>
<asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem Value="-1">订单状态</asp:ListItem>
    <asp:ListItem Value="10000">待抢单</asp:ListItem>
    <asp:ListItem Value="10100">已抢单</asp:ListItem>
    <asp:ListItem Value="10901">待支付</asp:ListItem>
    <asp:ListItem Value="11000">支付完成</asp:ListItem>
    <asp:ListItem Value="11100">订单完成</asp:ListItem>
    <asp:ListItem Value="20000">货运待抢单</asp:ListItem>
    <asp:ListItem Value="20100">货运已抢单</asp:ListItem>
    <asp:ListItem Value="20700">货运支付完成</asp:ListItem>
    <asp:ListItem Value="20800">货运订单完成</asp:ListItem>
    <asp:ListItem Value="30100">工人已抢单</asp:ListItem>
    <asp:ListItem Value="30700">工人支付完成</asp:ListItem>
    <asp:ListItem Value="30800">工人订单完成</asp:ListItem>
</asp:DropDownList>
