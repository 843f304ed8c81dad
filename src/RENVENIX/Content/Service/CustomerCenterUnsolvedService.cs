namespace RENVENIX.Content.Service
{
    public class CustomerCenterUnsolvedService
    {
    }
}
