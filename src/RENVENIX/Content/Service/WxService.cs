namespace RENVENIX.Content.Service
{
    public class WxService
    {
    }
}
