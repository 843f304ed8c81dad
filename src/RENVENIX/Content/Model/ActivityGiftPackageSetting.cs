namespace RENVENIX.Content.Model
{
    public class ActivityGiftPackageSetting
    {
    }
}
