namespace RENVENIX.Content.Service
{
    public class UserShipperChargeLogService
    {
    }
}
