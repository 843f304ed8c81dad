<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Order_CancelRemark" %>
<asp:DropDownList ID="sel_CancelRemork" runat="server" />
