namespace RENVENIX.Content.Model
{
    public class ActivityExchangeAmountSetting
    {
    }
}
