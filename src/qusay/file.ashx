<%@ WebHandler Language="C#" Class="RENVENIX.Web.admin.qusay.file" %>
