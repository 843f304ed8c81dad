<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Order_CarType" %>
<asp:DropDownList ID="ddlCar" runat="server" />
