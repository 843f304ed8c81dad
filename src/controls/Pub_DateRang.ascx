<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Pub_DateRang" %>
<asp:TextBox ID="txtStar" runat="server" /> 至 <asp:TextBox ID="txtEnd" runat="server" />
