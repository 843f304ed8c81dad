namespace RENVENIX.Content.Model
{
    public class OrderStopAddressInfo
    {
    }
}
