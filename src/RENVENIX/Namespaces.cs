// Namespaces that the pages import without using any type of them.
namespace RENVENIX.Common.Extends { }
namespace RENVENIX.Common.Cache { }
namespace RENVENIX.Content.Dto { }
namespace RENVENIX.Content.Service.DTSms { }
namespace RENVENIX.Web.user { }
