namespace RENVENIX.Content.Model
{
    public class ActivityExchangeDiscuntSetting
    {
    }
}
