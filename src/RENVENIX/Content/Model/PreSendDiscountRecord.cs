namespace RENVENIX.Content.Model
{
    public class PreSendDiscountRecord
    {
    }
}
