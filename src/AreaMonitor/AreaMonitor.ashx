<%@ WebHandler Language="C#" Class="RENVENIX.Web.admin.AreaMonitor.AreaMonitor" %>
