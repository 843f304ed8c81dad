namespace RENVENIX.Content.Service
{
    public class OrderStopAddressInfoService
    {
    }
}
