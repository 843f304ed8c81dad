namespace RENVENIX.Content.Model
{
    public class ActivityExchangeMaterialSetting
    {
    }
}
