namespace RENVENIX.Content.Model
{
    public class OrderPrivacyPoolSetting
    {
    }
}
