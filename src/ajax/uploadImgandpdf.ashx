<%@ WebHandler Language="C#" Class="RENVENIX.Web.admin.ajax.uploadImgandpdf" %>
