namespace RENVENIX.Content.Model
{
    public class GetOrderChargeInput
    {
    }
}
