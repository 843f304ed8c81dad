namespace RENVENIX.Content.Model
{
    public class UserShipperChargeAmount
    {
    }
}
