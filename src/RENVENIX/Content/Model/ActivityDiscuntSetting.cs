namespace RENVENIX.Content.Model
{
    public class ActivityDiscuntSetting
    {
    }
}
