<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENVENIX.Web.admin.controls.Pub_AreaSelect" %>
<select name="city">
    <option value="-1">城市</option>
<% foreach (var c in new RENVENIX.Content.Service.CityService().GetListByLevel(2)) { %>
    <option value="<%= c.id %>"><%= HttpUtility.HtmlEncode(c.name) %></option>
<% } %>
</select>
