namespace RENVENIX.Content.Model
{
    public class PushAreaLeavelSetting
    {
    }
}
