namespace RENVENIX.Content.Model
{
    public class UserShipperChargeLog
    {
    }
}
