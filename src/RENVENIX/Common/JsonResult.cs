namespace RENVENIX.Common
{
    public class JsonResult
    {
    }
}
