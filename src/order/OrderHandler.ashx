<%@ WebHandler Language="C#" Class="RENVENIX.Web.admin.order.OrderHandler" %>
