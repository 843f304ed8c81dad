<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Order_TerminalType" %>
<asp:DropDownList ID="ddlTerminalType" runat="server">
    <asp:ListItem Value="-1">下单终端</asp:ListItem>
    <asp:ListItem Value="1">公众号</asp:ListItem>
    <asp:ListItem Value="2">Android</asp:ListItem>
    <asp:ListItem Value="3">IOS</asp:ListItem>
    <asp:ListItem Value="4">小程序</asp:ListItem>
</asp:DropDownList>
