namespace RENVENIX.Content.Service
{
    public class UserShipperChargeAmountService
    {
    }
}
