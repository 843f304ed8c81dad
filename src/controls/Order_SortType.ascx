<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Order_SortType" %>
<asp:DropDownList ID="dllOrderWay" runat="server">
    <asp:ListItem Value="1">按下单时间</asp:ListItem>
    <asp:ListItem Value="2">按预约时间</asp:ListItem>
    <asp:ListItem Value="3">按完成时间</asp:ListItem>
</asp:DropDownList>
