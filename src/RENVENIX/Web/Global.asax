<%@ Application Language="C#" Inherits="RENVENIX.Web.Global" %>
