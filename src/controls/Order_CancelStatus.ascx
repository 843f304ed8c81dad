<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Order_CancelStatus" %>
<asp:DropDownList ID="ddlCancelStatus" runat="server">
    <asp:ListItem Value="-1">取消状态</asp:ListItem>
    <asp:ListItem Value="1">接单后取消</asp:ListItem>
    <asp:ListItem Value="0">未接单取消</asp:ListItem>
</asp:DropDownList>
