namespace RENVENIX.Content.Service
{
    public class PartnerOrderService
    {
    }
}
