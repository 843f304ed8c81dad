<%@ WebHandler Language="C#" Class="RENVENIX.Web.admin.user.HbQrHandler" %>
