<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Ctrl_SurvivalState" %>
<asp:DropDownList ID="ddlSurvivalState" runat="server">
    <asp:ListItem Value="-1">存活备注</asp:ListItem>
    <asp:ListItem Value="0">无备注</asp:ListItem>
    <asp:ListItem Value="1">有备注</asp:ListItem>
</asp:DropDownList>
