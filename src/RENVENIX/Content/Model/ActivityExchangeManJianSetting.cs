namespace RENVENIX.Content.Model
{
    public class ActivityExchangeManJianSetting
    {
    }
}
