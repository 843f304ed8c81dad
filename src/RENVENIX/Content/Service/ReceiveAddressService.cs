namespace RENVENIX.Content.Service
{
    public class ReceiveAddressService
    {
    }
}
