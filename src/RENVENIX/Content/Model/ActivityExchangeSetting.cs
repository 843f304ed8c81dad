namespace RENVENIX.Content.Model
{
    public class ActivityExchangeSetting
    {
    }
}
