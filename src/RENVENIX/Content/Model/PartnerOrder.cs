namespace RENVENIX.Content.Model
{
    public class PartnerOrder
    {
    }
}
