namespace RENVENIX.Content.Service
{
    public class VirtualMobileALiService
    {
    }
}
