<%@ WebHandler Language="C#" Class="RENVENIX.Web.admin.ajax.admin_ajax" %>
